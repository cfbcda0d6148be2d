-- The database that the data classes read and write: sqlite3 lwnmanager.sdf < src/lwnmanager.sql
CREATE TABLE Clients (
    [Account Number] INTEGER PRIMARY KEY,
    Name TEXT COLLATE NOCASE
);

CREATE TABLE Properties (
    Number INTEGER PRIMARY KEY,
    [Client Number] INTEGER,
    Address TEXT COLLATE NOCASE,
    City TEXT COLLATE NOCASE,
    State TEXT COLLATE NOCASE,
    Zip INTEGER,
    Contact TEXT COLLATE NOCASE,
    Phone TEXT COLLATE NOCASE,
    Notes TEXT COLLATE NOCASE
);

CREATE TABLE Schedule (
    [Scedule Number] INTEGER PRIMARY KEY,
    Property INTEGER,
    Date DATETIME,
    Completed TEXT COLLATE NOCASE,
    Invoice TEXT COLLATE NOCASE,
    [Start Time] DATETIME,
    [Finish Time] DATETIME,
    Description TEXT COLLATE NOCASE,
    Notes TEXT COLLATE NOCASE
);

CREATE TABLE Estimates (
    Date DATETIME,
    Accepted TEXT COLLATE NOCASE
);

CREATE TABLE Invoices (
    Date DATETIME,
    Total NUMERIC,
    Tax NUMERIC,
    Labor NUMERIC,
    Materials NUMERIC
);

CREATE TABLE [Service Items] (
    Number INTEGER PRIMARY KEY,
    Item TEXT COLLATE NOCASE,
    Quantity INTEGER,
    Labor NUMERIC,
    Materials NUMERIC,
    Markup NUMERIC,
    Total NUMERIC,
    Taxable TEXT COLLATE NOCASE
);
