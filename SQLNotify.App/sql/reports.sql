-- SQLNotify.App tables in a valdaza_o_<suffix> database: report definitions and the audit of
-- each mailed row.
CREATE TABLE IF NOT EXISTS public.report (
    id serial PRIMARY KEY,
    name character varying NOT NULL,
    email text NOT NULL,
    sql text NOT NULL,
    template text NOT NULL,
    duration integer NOT NULL DEFAULT 0,
    active boolean NOT NULL DEFAULT true,
    title text NOT NULL
);

CREATE TABLE IF NOT EXISTS public.audit_report (
    id serial PRIMARY KEY,
    report_id integer NOT NULL REFERENCES public.report (id) ON DELETE CASCADE,
    recipients text NOT NULL,
    md5 character varying(32) NOT NULL,
    title text,
    body text,
    created_at timestamp NOT NULL DEFAULT now()
);
