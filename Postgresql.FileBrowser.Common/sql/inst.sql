-- Schema of the common database valdaza_o__: installers by database suffix and version.
CREATE TABLE IF NOT EXISTS public.inst (
    _id serial PRIMARY KEY,
    _addstamp timestamp NOT NULL DEFAULT now(),
    loid oid NOT NULL,
    vname character varying NOT NULL,
    dbname character varying NOT NULL
);
