-- Database of the auto-repair shop desk program: the twelve tables the pages read and write, and
-- the smallest seed with which every job shows something. Logins and passwords are stored as
-- Encruption.hashString stores them (uppercase hex SHA-256): admin/admin, manager/manager,
-- mechanic/mechanic.
CREATE DATABASE IF NOT EXISTS example_autorepair CHARACTER SET utf8mb4;
USE example_autorepair;

CREATE TABLE Car_brand (
  id INT AUTO_INCREMENT PRIMARY KEY,
  car_brand TEXT
) ENGINE=InnoDB;

CREATE TABLE Car_model (
  id INT AUTO_INCREMENT PRIMARY KEY,
  car_Brand INT NULL,
  car_Model TEXT,
  year_of_release INT NULL,
  FOREIGN KEY (car_Brand) REFERENCES Car_brand (id)
) ENGINE=InnoDB;

CREATE TABLE Client (
  id INT AUTO_INCREMENT PRIMARY KEY,
  surname TEXT,
  name TEXT,
  patronymic TEXT,
  phone_number TEXT
) ENGINE=InnoDB;

CREATE TABLE Consumables (
  id INT AUTO_INCREMENT PRIMARY KEY,
  service INT NOT NULL,
  cost INT NOT NULL,
  consumable TEXT
) ENGINE=InnoDB;

CREATE TABLE Rols (
  id INT AUTO_INCREMENT PRIMARY KEY,
  role TEXT
) ENGINE=InnoDB;

CREATE TABLE Status (
  id INT AUTO_INCREMENT PRIMARY KEY,
  status TEXT
) ENGINE=InnoDB;

CREATE TABLE Users (
  id INT AUTO_INCREMENT PRIMARY KEY,
  login TEXT,
  password TEXT,
  role INT NULL,
  FOREIGN KEY (role) REFERENCES Rols (id)
) ENGINE=InnoDB;

CREATE TABLE Workers (
  id INT AUTO_INCREMENT PRIMARY KEY,
  surname TEXT,
  name TEXT,
  patronymic TEXT,
  phone_number TEXT,
  post TEXT,
  address TEXT,
  user_id INT NULL,
  FOREIGN KEY (user_id) REFERENCES Users (id)
) ENGINE=InnoDB;

CREATE TABLE Services (
  id INT AUTO_INCREMENT PRIMARY KEY,
  service TEXT,
  consumable INT NULL,
  cost INT NULL,
  car_model INT NULL,
  FOREIGN KEY (consumable) REFERENCES Consumables (id),
  FOREIGN KEY (car_model) REFERENCES Car_model (id)
) ENGINE=InnoDB;

CREATE TABLE Vehicle (
  id INT AUTO_INCREMENT PRIMARY KEY,
  client INT NULL,
  car_model INT NOT NULL,
  state_number TEXT,
  mileage INT NOT NULL,
  VIN TEXT,
  body_number TEXT,
  FOREIGN KEY (client) REFERENCES Client (id),
  FOREIGN KEY (car_model) REFERENCES Car_model (id)
) ENGINE=InnoDB;

CREATE TABLE `Order` (
  id INT AUTO_INCREMENT PRIMARY KEY,
  vechicle INT NOT NULL,
  worker INT NULL,
  status INT NOT NULL,
  repair_start_date DATETIME NOT NULL,
  repair_completion_date DATETIME NOT NULL,
  request_date DATETIME NOT NULL,
  transfer_date DATETIME NOT NULL,
  FOREIGN KEY (vechicle) REFERENCES Vehicle (id),
  FOREIGN KEY (worker) REFERENCES Workers (id),
  FOREIGN KEY (status) REFERENCES Status (id)
) ENGINE=InnoDB;

CREATE TABLE Works (
  id INT AUTO_INCREMENT PRIMARY KEY,
  id_order INT NULL,
  id_service INT NULL,
  FOREIGN KEY (id_order) REFERENCES `Order` (id),
  FOREIGN KEY (id_service) REFERENCES Services (id)
) ENGINE=InnoDB;

INSERT INTO Rols (id, role) VALUES (1, 'Администратор'), (2, 'Менеджер'), (3, 'Механик');
INSERT INTO Status (id, status) VALUES (1, 'Принят'), (2, 'В работе'), (3, 'Выдан');
INSERT INTO Users (id, login, password, role) VALUES
  (1, '8C6976E5B5410415BDE908BD4DEE15DFB167A9C873FC4BB8A81F6F2AB448A918', '8C6976E5B5410415BDE908BD4DEE15DFB167A9C873FC4BB8A81F6F2AB448A918', 1),
  (2, '6EE4A469CD4E91053847F5D3FCB61DBCC91E8F0EF10BE7748DA4C4A1BA382D17', '6EE4A469CD4E91053847F5D3FCB61DBCC91E8F0EF10BE7748DA4C4A1BA382D17', 2),
  (3, '6C8A739536961BCF34DCCC343908406D48139344DA4754D4CFE43DCF8D662607', '6C8A739536961BCF34DCCC343908406D48139344DA4754D4CFE43DCF8D662607', 3);
-- Worker 2 is the mechanic: OrderAddPage draws a new order's worker from the ids 2 to max-1.
INSERT INTO Workers (id, surname, name, patronymic, phone_number, post, address, user_id) VALUES
  (1, 'Иванов', 'Иван', 'Иванович', '89000000001', 'Администратор', 'ул. Ленина, 1', 1),
  (2, 'Петров', 'Пётр', 'Петрович', '89000000002', 'Механик', 'ул. Мира, 2', 3),
  (3, 'Сидорова', 'Анна', 'Сергеевна', '89000000003', 'Менеджер', 'ул. Садовая, 3', 2);
INSERT INTO Car_brand (id, car_brand) VALUES (1, 'Lada');
INSERT INTO Car_model (id, car_Brand, car_Model, year_of_release) VALUES
  (1, 1, 'Vesta', 2020), (2, 1, 'Granta', 2019), (3, 1, 'Niva', 2018);
INSERT INTO Consumables (id, service, cost, consumable) VALUES
  (1, 1, 2500, 'Масло моторное 5W-30'), (2, 2, 500, 'Фильтр масляный'), (3, 3, 1200, 'Колодки тормозные');
INSERT INTO Services (id, service, consumable, cost, car_model) VALUES
  (1, 'Замена масла', 1, 1500, 1), (2, 'Замена фильтра', 2, 700, 1), (3, 'Замена колодок', 3, 1000, 1),
  (4, 'Замена масла', 1, 1500, 2), (5, 'Замена фильтра', 2, 700, 2), (6, 'Замена колодок', 3, 1000, 2),
  (7, 'Замена масла', 1, 1500, 3), (8, 'Замена фильтра', 2, 700, 3), (9, 'Замена колодок', 3, 1000, 3);
INSERT INTO Client (id, surname, name, patronymic, phone_number) VALUES
  (1, 'Смирнов', 'Алексей', 'Викторович', '89123456789');
INSERT INTO Vehicle (id, client, car_model, state_number, mileage, VIN, body_number) VALUES
  (1, 1, 1, 'А123ВС77', 45000, 'XTA000000A0000001', 'K0000001');
INSERT INTO `Order` (id, vechicle, worker, status, repair_start_date, repair_completion_date, request_date, transfer_date) VALUES
  (1, 1, 2, 1, '2026-03-02 10:00:00', '2026-03-03 18:00:00', '2026-03-01 09:00:00', '2026-03-04 12:00:00');
INSERT INTO Works (id, id_order, id_service) VALUES (1, 1, 1), (2, 1, 1), (3, 1, 2);
