-- a comment; with a semicolon
CREATE TABLE demo (id int PRIMARY KEY, note varchar(20));
CREATE FUNCTION demo_count() RETURNS bigint AS $$
BEGIN
  RETURN (SELECT count(*) FROM demo);
END;
$$ LANGUAGE plpgsql;
/* block; comment */
INSERT INTO demo VALUES (1, 'a;b');
ALTER TABLE demo #ADD COLUMN# extra #varchar#(5);
INSERT INTO demo VALUES (2, 'it''s', 'x');
