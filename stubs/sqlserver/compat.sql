-- SQL Server stand-in: the SQL Server built-ins that the suite's given SQL text calls and MariaDB lacks,
-- as stored functions with SQL Server's meaning. start.sh loads this file into every database before db/<Name>.sql.
-- GETDATE(): the current local date and time.
CREATE OR REPLACE FUNCTION GETDATE() RETURNS DATETIME(3) NOT DETERMINISTIC RETURN NOW(3);
-- LEN(s): the number of characters, trailing blanks not counted.
CREATE OR REPLACE FUNCTION LEN(s LONGTEXT) RETURNS INT DETERMINISTIC RETURN CHAR_LENGTH(RTRIM(s));
-- CHARINDEX(find, s): the 1-based position of find in s, 0 when absent.
CREATE OR REPLACE FUNCTION CHARINDEX(find LONGTEXT, s LONGTEXT) RETURNS INT DETERMINISTIC RETURN LOCATE(find, s);
-- IDENT_CURRENT(table): the last identity value generated for a table of this database.
CREATE OR REPLACE FUNCTION IDENT_CURRENT(tableName VARCHAR(128)) RETURNS BIGINT NOT DETERMINISTIC READS SQL DATA
  RETURN (SELECT AUTO_INCREMENT - 1 FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = tableName);
