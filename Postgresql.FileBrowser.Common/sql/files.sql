-- Schema of a valdaza_o_<suffix> database: the files table and the functions that Files,
-- FileCreate and FileDelete name. Paths are '/'-separated; empty segments are ignored.
CREATE TABLE IF NOT EXISTS public.files (
    _id serial PRIMARY KEY,
    _guid character varying,
    _origguid character varying,
    _addstamp timestamp NOT NULL DEFAULT now(),
    _modstamp timestamp NOT NULL DEFAULT now(),
    loid oid NOT NULL DEFAULT 0,
    age timestamp,
    dirid integer NOT NULL DEFAULT 0,
    isdir boolean NOT NULL DEFAULT false,
    fname character varying NOT NULL
);

-- Id of the entry at a path, 0 for the root, null when it is missing.
CREATE OR REPLACE FUNCTION public.file_find(p_path text) RETURNS integer AS $$
DECLARE
    v_id integer := 0;
    v_name text;
BEGIN
    FOREACH v_name IN ARRAY string_to_array(p_path, '/') LOOP
        CONTINUE WHEN v_name = '';
        SELECT _id INTO v_id FROM public.files WHERE dirid = v_id AND fname = v_name;
        IF NOT FOUND THEN
            RETURN NULL;
        END IF;
    END LOOP;
    RETURN v_id;
END;
$$ LANGUAGE plpgsql;

CREATE OR REPLACE FUNCTION public.file_path(p_id integer) RETURNS text AS $$
    WITH RECURSIVE up AS (
        SELECT _id, dirid, fname, 0 AS depth FROM public.files WHERE _id = p_id
        UNION ALL
        SELECT f._id, f.dirid, f.fname, up.depth + 1 FROM public.files f JOIN up ON f._id = up.dirid
    )
    SELECT '/' || string_agg(fname, '/' ORDER BY depth DESC) FROM up;
$$ LANGUAGE sql STABLE;

CREATE OR REPLACE FUNCTION public.file_md5(p_loid oid) RETURNS text AS $$
    SELECT md5(lo_get(p_loid)) FROM pg_largeobject_metadata WHERE oid = p_loid;
$$ LANGUAGE sql STABLE;

-- The entry with its whole subtree.
CREATE OR REPLACE FUNCTION public.file_tree(p_id integer) RETURNS SETOF public.files AS $$
    WITH RECURSIVE tree AS (
        SELECT * FROM public.files WHERE _id = p_id
        UNION ALL
        SELECT f.* FROM public.files f JOIN tree ON f.dirid = tree._id
    )
    SELECT * FROM tree;
$$ LANGUAGE sql STABLE;

-- Size of a file's large object; with p_recursive a folder sums its whole subtree.
CREATE OR REPLACE FUNCTION public.file_size(p_id integer, p_recursive boolean) RETURNS bigint AS $$
    SELECT coalesce(sum(length(lo_get(m.oid))), 0)::bigint
    FROM public.file_tree(p_id) t JOIN pg_largeobject_metadata m ON m.oid = t.loid
    WHERE NOT t.isdir AND (p_recursive OR t._id = p_id);
$$ LANGUAGE sql STABLE;

-- Creates the entry at p_path and returns its id. With p_parents missing parent folders are
-- created; with p_replace an existing file gets a new empty large object, an existing folder
-- is kept. A file gets an empty large object that the caller fills.
CREATE OR REPLACE FUNCTION public.file_create(p_path text, p_isdir boolean, p_parents boolean, p_replace boolean)
RETURNS integer AS $$
DECLARE
    v_names text[] := array_remove(string_to_array(p_path, '/'), '');
    v_dir integer := 0;
    v_id integer;
    v_isdir boolean;
    v_loid oid;
    i integer;
BEGIN
    IF coalesce(array_length(v_names, 1), 0) = 0 THEN
        RAISE EXCEPTION 'Nieprawidłowa ścieżka: %', p_path;
    END IF;
    FOR i IN 1 .. array_length(v_names, 1) - 1 LOOP
        SELECT _id, isdir INTO v_id, v_isdir FROM public.files WHERE dirid = v_dir AND fname = v_names[i];
        IF NOT FOUND THEN
            IF NOT p_parents THEN
                RAISE EXCEPTION 'Katalog % nie istnieje', v_names[i];
            END IF;
            INSERT INTO public.files (dirid, isdir, fname) VALUES (v_dir, true, v_names[i]) RETURNING _id INTO v_id;
        ELSIF NOT v_isdir THEN
            RAISE EXCEPTION '% nie jest katalogiem', v_names[i];
        END IF;
        v_dir := v_id;
    END LOOP;

    SELECT _id, isdir, loid INTO v_id, v_isdir, v_loid FROM public.files WHERE dirid = v_dir AND fname = v_names[array_length(v_names, 1)];
    IF FOUND THEN
        IF v_isdir <> p_isdir OR NOT (p_replace OR v_isdir) THEN
            RAISE EXCEPTION 'Plik % już istnieje', p_path;
        END IF;
        IF NOT v_isdir THEN
            PERFORM lo_unlink(v_loid) FROM pg_largeobject_metadata WHERE oid = v_loid;
            UPDATE public.files SET loid = lo_create(0), _modstamp = now() WHERE _id = v_id;
        END IF;
        RETURN v_id;
    END IF;

    INSERT INTO public.files (dirid, isdir, fname, loid)
    VALUES (v_dir, p_isdir, v_names[array_length(v_names, 1)], CASE WHEN p_isdir THEN 0 ELSE lo_create(0) END)
    RETURNING _id INTO v_id;
    RETURN v_id;
END;
$$ LANGUAGE plpgsql;

-- Removes the entry at p_path with its subtree and their large objects.
CREATE OR REPLACE FUNCTION public.file_delete(p_path text) RETURNS void AS $$
DECLARE
    v_id integer := public.file_find(p_path);
BEGIN
    IF v_id IS NULL OR v_id = 0 THEN
        RETURN;
    END IF;
    PERFORM lo_unlink(m.oid) FROM public.file_tree(v_id) t JOIN pg_largeobject_metadata m ON m.oid = t.loid;
    DELETE FROM public.files WHERE _id IN (SELECT _id FROM public.file_tree(v_id));
END;
$$ LANGUAGE plpgsql;
