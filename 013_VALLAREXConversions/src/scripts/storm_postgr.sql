-- Product database "cosmo", schema storm: created empty; nothing in this suite keeps entities in it.
CREATE SCHEMA storm;
