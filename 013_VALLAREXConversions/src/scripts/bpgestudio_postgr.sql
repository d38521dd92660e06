-- Product database "cosmo", schema studio (practice management), in its plainest working form: the movements,
-- the draft rows linked to them and the progression reports that the upgrade steps touch.
CREATE SCHEMA studio;

CREATE TABLE studio.movimento (
    id serial PRIMARY KEY,
    idstudio varchar(20),
    tipomovimento char(1),
    descrizione varchar(255)
);

CREATE TABLE studio.rigobozzatipom (
    id serial PRIMARY KEY,
    idbozza integer,
    idmovimento integer,
    tipomovimento char(1)
);

CREATE TABLE studio.movimentorigobozzatipom (
    idmovimento integer NOT NULL,
    idbozza integer,
    idrigobozzatipom integer NOT NULL,
    PRIMARY KEY (idmovimento, idrigobozzatipom)
);

CREATE TABLE studio.progressionreport (
    id serial PRIMARY KEY,
    idstudio varchar(20),
    descrizione varchar(255),
    periodicita integer
);
