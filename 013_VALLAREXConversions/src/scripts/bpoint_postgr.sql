-- Product database "cosmo", schema cosmonet, in its plainest working form: the version record that the upgrade
-- steps keep, and the tables of studios, profiles, applications, menus, languages and bulletin-board messages
-- that the steps and the server services touch. Run by CosmoDBPostGreSQL.Build on an empty database.
CREATE SCHEMA cosmonet;

CREATE TABLE cosmonet.version (
    major integer NOT NULL,
    minor integer NOT NULL,
    build integer NOT NULL,
    internal integer NOT NULL DEFAULT 0,
    notes varchar(255),
    PRIMARY KEY (major, minor, build)
);

-- The highest version recorded, as 'major.minor.build'.
CREATE FUNCTION cosmonet.getversion() RETURNS text AS $$
    SELECT major || '.' || minor || '.' || build FROM cosmonet.version ORDER BY major DESC, minor DESC, build DESC LIMIT 1
$$ LANGUAGE sql STABLE;

-- The internal build of the highest version recorded.
CREATE FUNCTION cosmonet.getinternal() RETURNS text AS $$
    SELECT internal::text FROM cosmonet.version ORDER BY major DESC, minor DESC, build DESC LIMIT 1
$$ LANGUAGE sql STABLE;

CREATE TABLE cosmonet.studio (
    id varchar(20) PRIMARY KEY,
    descrizione varchar(100),
    pathsis varchar(255)
);

CREATE TABLE cosmonet.profilo (
    id varchar(20) PRIMARY KEY,
    descrizione varchar(100)
);

CREATE TABLE cosmonet.profilooperatore (
    idstudio varchar(20) NOT NULL,
    username varchar(50) NOT NULL,
    idprofilo varchar(20) NOT NULL,
    tipoprofilo char(1),
    PRIMARY KEY (idstudio, username, idprofilo)
);

-- Applications (type C: client applications).
CREATE TABLE cosmonet.pac (
    idservizio varchar(20) NOT NULL,
    idapplicativo varchar(20) NOT NULL,
    id varchar(20) NOT NULL,
    descrizione varchar(100),
    tipo char(1) NOT NULL,
    PRIMARY KEY (idservizio, idapplicativo, id)
);

CREATE TABLE cosmonet.pacprofilo (
    idservizio varchar(20) NOT NULL,
    idapplicativo varchar(20) NOT NULL,
    idpac varchar(20) NOT NULL,
    idprofilo varchar(20) NOT NULL,
    PRIMARY KEY (idservizio, idapplicativo, idpac, idprofilo)
);

CREATE TABLE cosmonet.submenuitem (
    id serial PRIMARY KEY,
    idsubmenu varchar(20),
    anno smallint NOT NULL,
    testo varchar(255)
);

CREATE TABLE cosmonet.tempiadempimenti (
    id serial PRIMARY KEY,
    descrizione varchar(100),
    pathsis varchar(50)
);

CREATE TABLE cosmonet.languagesinfo (
    language varchar(10) PRIMARY KEY,
    country varchar(10) NOT NULL,
    position integer NOT NULL,
    available boolean NOT NULL,
    isdefault boolean NOT NULL
);

CREATE TABLE cosmonet.bmessage (
    id serial PRIMARY KEY,
    idstudio varchar(20),
    tipo char(1),
    sottotipo char(1),
    argomento varchar(50),
    titolo varchar(255),
    testo text,
    broadcast varchar(10),
    attivo char(1),
    datainserimento timestamp NOT NULL DEFAULT now()
);
