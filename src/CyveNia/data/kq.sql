-- 考勤数据库 data\kq.mdb 的结构与初始数据。
-- kq.mdb holds an SQLite database. The Jet OLE DB stand-in (stubs/JetOleDb) runs this script when
-- kq.mdb does not exist. Declared types decide the .NET types: int Int32, smallint Int16 (every
-- column bound to a drop-down), bit Boolean, datetime DateTime, varchar(n) String of at most n.
-- The program assigns every id itself (Max(id)+1), so id is "int NOT NULL PRIMARY KEY", the first
-- column, and never INTEGER (Int64). Booleans are stored as 1/0, dates as 'yyyy-MM-dd HH:mm:ss'.
BEGIN;

-- 职工
CREATE TABLE workers (
  id int NOT NULL PRIMARY KEY,
  xm varchar(20) COLLATE NOCASE,
  dwId smallint,
  kqBh varchar(50) COLLATE NOCASE,
  banCi smallint,
  sfzhm varchar(18) COLLATE NOCASE,
  zaiZhi bit DEFAULT 1
);

-- 部门; banCi is the department's default shift (kqBanCi.id)
CREATE TABLE dwInfo (
  id int NOT NULL PRIMARY KEY,
  xh int,
  dwName varchar(50) COLLATE NOCASE,
  banCi smallint
);

-- 班次; times are times of day (date part 1899-12-30, Access's zero date), minutes are counts of minutes
CREATE TABLE kqBanCi (
  id int NOT NULL PRIMARY KEY,
  banCiName varchar(20) COLLATE NOCASE,
  StartTimeA datetime,
  EndTimeA datetime,
  BreakMinutesA int,
  StartTimeB datetime,
  EndTimeB datetime,
  BreakMinutesB int,
  WorkingHours int,
  ZaoTuiOverTimeA int,
  ChiDaoOverTimeA int,
  ZaoTuiOverTimeB int,
  ChiDaoOverTimeB int,
  NoWorkingTime varchar(100) COLLATE NOCASE,
  FixedYn bit,
  JiaBanOverTime int,
  LeastMinute int,
  WeekEndYn bit DEFAULT 1
);

-- 考勤项目; kqCode is the code stored in MonKq.dayLbN and HolidayLedger.XiuJiaLb,
-- cqLb is sysData(field='cqLb').code
CREATE TABLE kqXiangMu (
  id int NOT NULL PRIMARY KEY,
  kqName varchar(20) COLLATE NOCASE,
  ShowTxt varchar(10) COLLATE NOCASE,
  kqCode int,
  cqLb smallint,
  Color int,
  QingJiaYn bit,
  FixedYn bit
);

-- 系统字典
CREATE TABLE sysData (
  id int NOT NULL PRIMARY KEY,
  field varchar(50) COLLATE NOCASE,
  code smallint,
  content varchar(50) COLLATE NOCASE
);

-- 排班; dayN is the shift (kqBanCi.id) of day N
CREATE TABLE kqPaiBan (
  id int NOT NULL PRIMARY KEY,
  workerId int,
  dwId smallint,
  theYear int,
  theMon int,
  day1 smallint,
  day2 smallint,
  day3 smallint,
  day4 smallint,
  day5 smallint,
  day6 smallint,
  day7 smallint,
  day8 smallint,
  day9 smallint,
  day10 smallint,
  day11 smallint,
  day12 smallint,
  day13 smallint,
  day14 smallint,
  day15 smallint,
  day16 smallint,
  day17 smallint,
  day18 smallint,
  day19 smallint,
  day20 smallint,
  day21 smallint,
  day22 smallint,
  day23 smallint,
  day24 smallint,
  day25 smallint,
  day26 smallint,
  day27 smallint,
  day28 smallint,
  day29 smallint,
  day30 smallint,
  day31 smallint,
  PaiBanCqDays int
);

-- 休假台账; XiuJiaLb is a kqXiangMu.kqCode
CREATE TABLE HolidayLedger (
  id int NOT NULL PRIMARY KEY,
  workerId int,
  XiuJiaLb smallint,
  StartDate datetime,
  EndDate datetime,
  days int,
  memo varchar(100) COLLATE NOCASE
);

-- 月考勤; dayTimesN is minutes worked on day N, dayLbN its kqXiangMu.kqCode
CREATE TABLE MonKq (
  id int NOT NULL PRIMARY KEY,
  workerId int,
  theYear int,
  theMon int,
  cqDays int,
  cqTimeSum int,
  ChiDaoCiShu int,
  ZaoTuiCiShu int,
  JiaBanCiShu int,
  JiaBanMinute int,
  chiDaoMinute int,
  zaoTuiMinute int,
  WeekEndYn bit,
  dayTimes1 int,
  dayTimes2 int,
  dayTimes3 int,
  dayTimes4 int,
  dayTimes5 int,
  dayTimes6 int,
  dayTimes7 int,
  dayTimes8 int,
  dayTimes9 int,
  dayTimes10 int,
  dayTimes11 int,
  dayTimes12 int,
  dayTimes13 int,
  dayTimes14 int,
  dayTimes15 int,
  dayTimes16 int,
  dayTimes17 int,
  dayTimes18 int,
  dayTimes19 int,
  dayTimes20 int,
  dayTimes21 int,
  dayTimes22 int,
  dayTimes23 int,
  dayTimes24 int,
  dayTimes25 int,
  dayTimes26 int,
  dayTimes27 int,
  dayTimes28 int,
  dayTimes29 int,
  dayTimes30 int,
  dayTimes31 int,
  dayLb1 smallint,
  dayLb2 smallint,
  dayLb3 smallint,
  dayLb4 smallint,
  dayLb5 smallint,
  dayLb6 smallint,
  dayLb7 smallint,
  dayLb8 smallint,
  dayLb9 smallint,
  dayLb10 smallint,
  dayLb11 smallint,
  dayLb12 smallint,
  dayLb13 smallint,
  dayLb14 smallint,
  dayLb15 smallint,
  dayLb16 smallint,
  dayLb17 smallint,
  dayLb18 smallint,
  dayLb19 smallint,
  dayLb20 smallint,
  dayLb21 smallint,
  dayLb22 smallint,
  dayLb23 smallint,
  dayLb24 smallint,
  dayLb25 smallint,
  dayLb26 smallint,
  dayLb27 smallint,
  dayLb28 smallint,
  dayLb29 smallint,
  dayLb30 smallint,
  dayLb31 smallint
);

-- Codes 1, 2, 3, 5 and 9 are written by the program itself and are fixed.
INSERT INTO kqXiangMu (id, kqName, ShowTxt, kqCode, cqLb, Color, QingJiaYn, FixedYn) VALUES
  (1, '正常出勤', '√', 1, 1, 0, 0, 1),
  (2, '迟到', '迟', 2, 1, -65536, 0, 1),
  (3, '早退', '早', 3, 1, -23296, 0, 1),
  (4, '旷工', '旷', 4, 4, -65536, 0, 0),
  (5, '休息', '休', 5, 3, -16776961, 0, 1),
  (6, '事假', '事', 6, 2, -8388480, 1, 0),
  (7, '病假', '病', 7, 2, -16744448, 1, 0),
  (8, '年休假', '年', 8, 2, -16744320, 1, 0),
  (9, '法定假日', '法', 9, 3, -16776961, 0, 1);

-- 出勤类别; code 1 counts as an attended day
INSERT INTO sysData (id, field, code, content) VALUES
  (1, 'cqLb', 1, '出勤'),
  (2, 'cqLb', 2, '请假'),
  (3, 'cqLb', 3, '休息'),
  (4, 'cqLb', 4, '缺勤');

INSERT INTO kqBanCi (id, banCiName, StartTimeA, EndTimeA, BreakMinutesA, StartTimeB, EndTimeB, BreakMinutesB,
  WorkingHours, ZaoTuiOverTimeA, ChiDaoOverTimeA, ZaoTuiOverTimeB, ChiDaoOverTimeB, NoWorkingTime, FixedYn,
  JiaBanOverTime, LeastMinute, WeekEndYn) VALUES
  (1, '正常班', '1899-12-30 08:00:00', '1899-12-30 17:00:00', 60, null, null, 0,
  480, 5, 5, 5, 5, '', 1,
  30, 120, 1);

INSERT INTO dwInfo (id, xh, dwName, banCi) VALUES
  (1, 1, '办公室', 1);

COMMIT;
