-- Made-up time table, lesson plan, substitutions and fingerprints for the class attendance tests (on attendance.sql).
DELETE FROM tbltimetable; DELETE FROM tblclassadjustments; DELETE FROM tblextraclasses; DELETE FROM tbllessonplan;
DELETE FROM tblunitscovered; DELETE FROM tblsubstitutesubjects; DELETE FROM tblattendanceremarks; DELETE FROM tblfingerprints;
-- Mondays (day 2): Mathematics in period 1 by employee 1, Physics in period 2 by employee 2
INSERT INTO tbltimetable VALUES (1, 10, 100, 1, 2, 1, 1, 0, 1), (1, 10, 100, 1, 2, 2, 2, 0, 2);
INSERT INTO tbllessonplan VALUES (1, 1, 1, 'U1', 'Limits', 1, '2026-12-07'), (1, 1, 2, 'U1', 'Derivatives', 1, '2026-12-08');
-- employee 1 takes employee 2's Physics period on Monday 07/12/2026
INSERT INTO tblclassadjustments (slno, doa, cid, branchid, semesterid, sectionid, periodno, subjectid, batchid, substituteid, employeeid)
    VALUES (0, '2026-12-07', 1, 10, 100, 1, 2, 2, 0, 1, 2);
INSERT INTO tblfingerprints VALUES (1, '2026-12-08 08:55:00'), (2, '2026-12-08 09:01:00'), (1, '2026-12-08 13:00:00');
