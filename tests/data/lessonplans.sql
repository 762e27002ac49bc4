-- Made-up faculty, lesson plans covered, sessions conducted, a past year's plans and time table, and exams
-- (on attendance.sql and classattendance.sql).
DELETE FROM tbldepartments; DELETE FROM tblemployees; DELETE FROM tblsessionsconducted; DELETE FROM tbltimetables;
DELETE FROM tbltimetableperiods; DELETE FROM tblinternalexams;
INSERT INTO tbldepartments VALUES (1, 'Mathematics'), (2, 'Physics');
INSERT INTO tblemployees VALUES (1, 'Dr. Rao', 1, 'Professor', 'E001', 'T'), (2, 'Ms. Iyer', 2, 'Lecturer', 'E002', 'T');
-- Mondays: a Physics lab by employee 2 in period 3
INSERT INTO tblsubjects VALUES (6, 'Programming Lab', 'PL', 1, 10, 100, 'L');
INSERT INTO tbltimetable VALUES (1, 10, 100, 1, 2, 3, 6, 1, 2);
INSERT INTO tblunitscovered (employeeid, subjectid, dateofteach, unit, noofperiods, topics, sectionid, remarks, sessionno)
    VALUES (1, 1, '2026-12-07', 'U1', '1', 'Limits and continuity', 1, NULL, 1);
INSERT INTO tblsessionsconducted (subjectid, sessionid, sectionid, employeeid, conductedon, verifiedbyhod, remarks)
    VALUES (1, 1, 1, 1, '2026-12-07', NULL, NULL);
DROP TABLE IF EXISTS tbl1lplan_2025;
CREATE TABLE tbl1lplan_2025 (subjectid SMALLINT, sectionid SMALLINT, sessionno TINYINT, faculty VARCHAR(100), pdate VARCHAR(10),
    unitno VARCHAR(20), plantopics VARCHAR(500), unit VARCHAR(20), coveredtopics VARCHAR(500));
INSERT INTO tbl1lplan_2025 VALUES (1, 1, 1, 'Dr. Rao', '01/07/2025', 'U1', 'Sets and functions', 'U1', 'Sets'),
    (1, 1, 2, 'Dr. Rao', '03/07/2025', 'U1', 'Relations', 'U1', 'Relations');
INSERT INTO tbltimetables VALUES (1, 2025, 1, 10, 100, 1, '2025-2029', '2025-07-01');
INSERT INTO tbltimetableperiods VALUES (1, 1, 1, 1, 1, 0), (1, 1, 2, 2, 2, 0), (1, 2, 1, 2, 2, 0);
INSERT INTO tblinternalexams VALUES (1, 'Mid Term 1', 1, 100), (2, 'Mid Term 2', 1, 100);
