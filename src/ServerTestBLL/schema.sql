-- Account store of ServerTestBLL.UserInfoBLL (PostgreSQL 13 or later).
-- Passwords are kept as bcrypt hashes made by pgcrypto's crypt().
CREATE EXTENSION IF NOT EXISTS pgcrypto;

CREATE TABLE IF NOT EXISTS user_info (
    login_id  varchar(50)  PRIMARY KEY,
    login_pwd text         NOT NULL,
    email     varchar(254) NOT NULL
);
