-- The Tanks database: accounts and lobbies. Safe to load again: nothing that exists is wiped.
CREATE DATABASE IF NOT EXISTS Tanks;

CREATE TABLE IF NOT EXISTS Tanks.Users (
    username VARCHAR(100) NOT NULL DEFAULT '',
    password VARCHAR(100) NOT NULL DEFAULT '',
    UserID VARCHAR(20) NOT NULL DEFAULT '',
    RGB VARCHAR(9) NOT NULL DEFAULT '120255255',
    Volume VARCHAR(3) NOT NULL DEFAULT '40',
    ConnectedLobby VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS Tanks.Servers (
    ServerName VARCHAR(100) NOT NULL,
    ServerPass VARCHAR(100) NOT NULL DEFAULT '',
    MapCode TEXT NOT NULL,
    Maps VARCHAR(4) NOT NULL DEFAULT '1111',
    MaxPlayers VARCHAR(3) NOT NULL DEFAULT '8',
    MaxWindSpeed VARCHAR(3) NOT NULL DEFAULT '0',
    Gravity VARCHAR(3) NOT NULL DEFAULT '50',
    CurrentWindSpeed VARCHAR(4) NOT NULL DEFAULT '',
    CurrentPlayers VARCHAR(3) NOT NULL DEFAULT '0'
);

-- The accounts that the screens' connection strings name.
CREATE USER IF NOT EXISTS '<db-user>'@'%' IDENTIFIED BY '<db-password>';
CREATE USER IF NOT EXISTS 'pi'@'%' IDENTIFIED BY '<DB_PASSWORD>';
CREATE USER IF NOT EXISTS 'YOUR_DB_USER'@'%' IDENTIFIED BY 'YOUR_DB_PASSWORD';
CREATE USER IF NOT EXISTS 'DB_USER'@'%' IDENTIFIED BY 'DB_PASSWORD';
GRANT ALL PRIVILEGES ON Tanks.* TO '<db-user>'@'%', 'pi'@'%', 'YOUR_DB_USER'@'%', 'DB_USER'@'%';
FLUSH PRIVILEGES;
