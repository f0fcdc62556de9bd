-- Stands in for the school's own database: the tables and columns that the program reads and
-- writes, and a small sample school. Text columns compare without regard to case, as Jet does.
-- stubs/sams/setup.sh builds it with sqlite3.
CREATE TABLE Subjects (Id INTEGER PRIMARY KEY, Name TEXT COLLATE NOCASE);
CREATE TABLE SubjectCriteria (CriterionId INTEGER PRIMARY KEY AUTOINCREMENT, Subjectid INTEGER, Grade INTEGER,
  DataYear INTEGER, SubHeading TEXT COLLATE NOCASE, Description TEXT COLLATE NOCASE);
CREATE TABLE SubjectCriteriaActivities (ActivityID INTEGER PRIMARY KEY AUTOINCREMENT, CriterionID INTEGER,
  OffActivityID INTEGER, Activity TEXT COLLATE NOCASE, RawMark INTEGER);
CREATE TABLE LearnerSubjects (LearnerId INTEGER, SubjectId INTEGER, LanguageType TEXT COLLATE NOCASE);
CREATE TABLE LearnerCassActivities (LearnerId INTEGER, CriterionID INTEGER, ActivityID INTEGER, RawMark INTEGER);
CREATE TABLE Learner_Info (ID INTEGER PRIMARY KEY, AccessionNo TEXT COLLATE NOCASE, SName TEXT COLLATE NOCASE,
  FName TEXT COLLATE NOCASE, BirthDate TEXT, Grade INTEGER, Class INTEGER, Status TEXT COLLATE NOCASE);
CREATE TABLE Classes (ClassId INTEGER PRIMARY KEY, ClassName TEXT COLLATE NOCASE, Grade INTEGER);
CREATE TABLE ReportCycles (Name TEXT COLLATE NOCASE, Phase TEXT COLLATE NOCASE, DataYear INTEGER, Term INTEGER);
CREATE TABLE General_Info (Emis TEXT COLLATE NOCASE, SchoolName TEXT COLLATE NOCASE);
CREATE TABLE Settings (Reports TEXT COLLATE NOCASE, Statusi TEXT COLLATE NOCASE, IPicture TEXT COLLATE NOCASE,
  LearnerPhoto TEXT COLLATE NOCASE, LearnerPhotographFolder TEXT COLLATE NOCASE);

INSERT INTO Subjects VALUES
(1, 'Afrikaans Home Language (FP)'), (2, 'English Home Language (FP)'), (3, 'IsiNdebele Home Language (FP)'),
(4, 'IsiXhosa Home Language (FP)'), (5, 'IsiZulu Home Language (FP)'), (6, 'Sepedi Home Language (FP)'),
(7, 'Sesotho Home Language (FP)'), (8, 'Setswana Home Language (FP)'), (9, 'SiSwati Home Language (FP)'),
(10, 'Tshivenda Home Language (FP)'), (11, 'Xitsonga Home Language (FP)'), (12, 'English First Additional Language (FP)'),
(13, 'Afrikaans Home Language (IS)'), (14, 'Afrikaans First Additional Language (IS)'),
(15, 'English Home Language (IS)'), (16, 'English First Additional Language (IS)'),
(17, 'IsiXhosa Home Language (IS)'), (18, 'IsiXhosa First Additional Language (IS)'),
(19, 'IsiZulu Home Language (IS)'), (20, 'IsiZulu First Additional Language (IS)'),
(21, 'Sepedi Home Language (IS)'), (22, 'Sepedi First Additional Language (IS)'),
(23, 'Sesotho Home Language (IS)'), (24, 'Sesotho First Additional Language (IS)'),
(25, 'Setswana Home Language (IS)'), (26, 'Setswana First Additional Language (IS)'),
(27, 'Xitsonga Home Language (IS)'), (28, 'Xitsonga First Additional Language (IS)'),
(29, 'Mathematics (MATH)');

INSERT INTO Classes VALUES
(1, 'RA', 0), (2, '1A', 1), (3, '1B', 1), (4, '2A', 2), (5, '3A', 3),
(6, '4A', 4), (7, '4B', 4), (8, '5A', 5), (9, '6A', 6), (10, '7A', 7);

INSERT INTO Learner_Info VALUES
(1, 'A001', 'Mokoena', 'Lerato', '2021-03-14', 0, 1, 'c'),
(2, 'A002', 'Dlamini', 'Sipho', '2019-05-02', 1, 2, 'c'),
(3, 'A003', 'Botha', 'Anke', '2019-08-21', 1, 2, 'c'),
(4, 'A004', 'Nkosi', 'Thandi', '2019-01-30', 1, 3, 'c'),
(5, 'A005', 'Mahlangu', 'Bongani', '2019-11-11', 1, 3, 'c'),
(6, 'A006', 'Molefe', 'Kagiso', '2018-04-09', 2, 4, 'c'),
(7, 'A007', 'Smith', 'Emma', '2018-07-17', 2, 4, 'c'),
(8, 'A008', 'Ndlovu', 'Ayanda', '2017-02-25', 3, 5, 'c'),
(9, 'A009', 'Mabuza', 'Nomsa', '2017-09-05', 3, 5, 'c'),
(10, 'A010', 'Venter', 'Pieter', '2016-06-12', 4, 6, 'c'),
(11, 'A011', 'Khumalo', 'Zanele', '2016-03-28', 4, 6, 'c'),
(12, 'A012', 'Baloyi', 'Tsakani', '2016-10-19', 4, 6, 'c'),
(13, 'A013', 'Mokoena', 'Tumelo', '2016-01-07', 4, 6, 'L'),
(14, 'A014', 'Mthembu', 'Sibusiso', '2016-05-23', 4, 7, 'c'),
(15, 'A015', 'Naidoo', 'Priya', '2016-12-01', 4, 7, 'c'),
(16, 'A016', 'Sithole', 'Lwazi', '2015-08-14', 5, 8, 'c'),
(17, 'A017', 'Pretorius', 'Marike', '2015-02-03', 5, 8, 'c'),
(18, 'A018', 'Maluleke', 'Hlulani', '2014-04-16', 6, 9, 'c'),
(19, 'A019', 'Tau', 'Neo', '2014-09-29', 6, 9, 'c'),
(20, 'A020', 'Zulu', 'Mandla', '2013-07-08', 7, 10, 'c'),
(21, 'A021', 'Jacobs', 'Chanel', '2013-11-22', 7, 10, 'c');

INSERT INTO LearnerSubjects VALUES
(2, 5, 'HL'), (2, 12, 'FAL'), (3, 1, 'HL'), (3, 12, 'FAL'), (4, 4, 'HL'), (4, 12, 'FAL'),
(5, 3, 'HL'), (5, 12, 'FAL'), (6, 8, 'HL'), (6, 12, 'FAL'), (7, 2, 'HL'), (8, 5, 'HL'), (8, 12, 'FAL'),
(9, 9, 'HL'), (9, 12, 'FAL'), (10, 13, 'HL'), (10, 16, 'FAL'), (11, 19, 'HL'), (11, 16, 'FAL'),
(12, 27, 'HL'), (12, 16, 'FAL'), (13, 23, 'HL'), (13, 16, 'FAL'), (14, 19, 'HL'), (14, 16, 'FAL'),
(15, 15, 'HL'), (15, 14, 'FAL'), (16, 17, 'HL'), (16, 16, 'FAL'), (17, 13, 'HL'), (17, 16, 'FAL'),
(18, 27, 'HL'), (18, 16, 'FAL'), (19, 25, 'HL'), (19, 16, 'FAL'), (20, 19, 'HL'), (20, 26, 'FAL'),
(21, 15, 'HL'), (21, 14, 'FAL');

INSERT INTO ReportCycles VALUES
('Term1', 'Foundation', 2026, 1), ('Term2', 'Foundation', 2026, 2), ('Term3', 'Foundation', 2026, 3), ('Term4', 'Foundation', 2026, 4),
('Term1', 'Intermediate', 2026, 1), ('Term2', 'Intermediate', 2026, 2), ('Term3', 'Intermediate', 2026, 3), ('Term4', 'Intermediate', 2026, 4),
('Term1', 'Senior', 2026, 1), ('Term2', 'Senior', 2026, 2), ('Term3', 'Senior', 2026, 3), ('Term4', 'Senior', 2026, 4);

INSERT INTO General_Info VALUES ('500123456', 'Sample Primary School');

INSERT INTO Settings VALUES ('Yes', 'S', '500123456_Picture.bmp', 'No', '');
