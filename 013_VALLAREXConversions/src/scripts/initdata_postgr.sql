-- Base data of a new product database: the system profiles, the first studio with its system administrator and
-- the studio management application. The init-data phase (INITDATA) adds the rest.
INSERT INTO cosmonet.profilo (id, descrizione) VALUES ('SYSADMIN', 'Amministratore di sistema');
INSERT INTO cosmonet.profilo (id, descrizione) VALUES ('ADMIN', 'Amministratore');
INSERT INTO cosmonet.studio (id, descrizione) VALUES ('STUDIO', 'Studio');
INSERT INTO cosmonet.profilooperatore (idstudio, username, idprofilo, tipoprofilo) VALUES ('STUDIO', 'admin', 'SYSADMIN', 'A');
INSERT INTO cosmonet.pac (idservizio, idapplicativo, id, descrizione, tipo) VALUES ('STUDIO', 'STUDIO', 'RESVSTU', 'Gestione studio', 'S');
