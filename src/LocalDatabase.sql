-- Local database of FService (SQLite): the branch this machine serves and the API token.
CREATE TABLE sucursal (
    id INTEGER PRIMARY KEY,
    configured TEXT,
    connection_type TEXT,
    dir TEXT,
    host TEXT,
    database_name TEXT,
    db_user TEXT,
    db_password TEXT
);

CREATE TABLE properties (
    token TEXT
);
