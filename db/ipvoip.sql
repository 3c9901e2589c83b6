-- The club database ipvoip: every table and column that DBConnectV2 names.
-- Dates are Unix seconds; text is utf8mb4. Agents, grants and panel settings are entered by the
-- club's administrators; only the two menus that the code looks up by name are filled here.
SET NAMES utf8mb4;
CREATE DATABASE IF NOT EXISTS ipvoip DEFAULT CHARACTER SET utf8mb4 COLLATE utf8mb4_unicode_ci;
USE ipvoip;

CREATE TABLE IF NOT EXISTS agentclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  userGroup INT NOT NULL,
  name VARCHAR(100) NOT NULL DEFAULT '',
  family VARCHAR(100) NOT NULL DEFAULT '',
  `user` VARCHAR(100) NOT NULL UNIQUE,
  pass CHAR(32) NOT NULL,
  number INT NOT NULL DEFAULT 0,
  mail VARCHAR(200) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS permissionclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  menu VARCHAR(100) NOT NULL UNIQUE,
  action VARCHAR(100) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS setpermclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  userGroup INT NOT NULL,
  actionID INT NOT NULL,
  status INT NOT NULL DEFAULT 1
);

CREATE TABLE IF NOT EXISTS customerclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  shenase VARCHAR(50) NOT NULL DEFAULT '',
  firstName VARCHAR(100) NOT NULL DEFAULT '',
  lastName VARCHAR(100) NOT NULL DEFAULT '',
  membershipDate BIGINT NOT NULL DEFAULT 0,
  lastCallDate BIGINT NOT NULL DEFAULT 0,
  mail VARCHAR(200) NOT NULL DEFAULT ''
);

CREATE TABLE IF NOT EXISTS customernumberclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  customerid INT NOT NULL,
  customernumbers VARCHAR(32) NOT NULL,
  KEY (customernumbers)
);

CREATE TABLE IF NOT EXISTS calllogclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  customerNumber VARCHAR(32) NOT NULL,
  customerID INT NOT NULL,
  userID INT NOT NULL,
  callDate BIGINT NOT NULL,
  callText TEXT
);

CREATE TABLE IF NOT EXISTS customercardclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  customerID INT NOT NULL,
  cardID VARCHAR(50) NOT NULL,
  cash VARCHAR(50) NOT NULL DEFAULT '0'
);

CREATE TABLE IF NOT EXISTS customercardlogclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  customerid INT NOT NULL,
  amount INT NOT NULL,
  type INT NOT NULL,
  useDate BIGINT NOT NULL
);

CREATE TABLE IF NOT EXISTS customergroupclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  title VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS customergclubid (
  groupcustomerid INT NOT NULL,
  customerid INT NOT NULL
);

CREATE TABLE IF NOT EXISTS groupsclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  title VARCHAR(100) NOT NULL
);

CREATE TABLE IF NOT EXISTS clubdatabase (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  username VARCHAR(100) NOT NULL,
  password VARCHAR(100) NOT NULL,
  addr VARCHAR(200) NOT NULL,
  port INT NOT NULL
);

CREATE TABLE IF NOT EXISTS emailpanelclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  uname VARCHAR(100) NOT NULL,
  passwd VARCHAR(100) NOT NULL,
  smtpAddr VARCHAR(200) NOT NULL,
  smtpPort VARCHAR(10) NOT NULL,
  status INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS smspanelclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  userName VARCHAR(100) NOT NULL,
  pass VARCHAR(100) NOT NULL,
  requestNum VARCHAR(50) NOT NULL,
  isSimpleSMS INT NOT NULL DEFAULT 0,
  status INT NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS defaultsmstxtclub (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  caption VARCHAR(100) NOT NULL,
  text TEXT
);

INSERT IGNORE INTO permissionclub (menu, action) VALUES ('ارسال پیامک', ''), ('لیست مشتریان', '');
