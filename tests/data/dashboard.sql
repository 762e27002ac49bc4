-- Made-up assignments and leaves (on attendance.sql, classattendance.sql, lessonplans.sql and faculty.sql); yesterday's
-- absentee and today's class are relative to the day the tests run.
DELETE FROM tblassignments; DELETE FROM tblassignmentresponses; DELETE FROM tblleavetypes; DELETE FROM tblleaverequests;
INSERT INTO tblassignments (assignmentid, subjectid, sectionid, employeeid, title, internaltype, givenon, duedate)
    VALUES (1, 1, 1, 1, 'Limits worksheet', 'Internal-1', CURDATE() - INTERVAL 3 DAY, CURDATE() + INTERVAL 7 DAY),
    (2, 1, 1, 1, 'Old worksheet', 'Internal-1', '2026-01-01', '2026-01-10');
INSERT INTO tblassignmentresponses VALUES (1, '26A02', 'r1.pdf', 'done', NOW());
INSERT INTO tblleavetypes VALUES (1, 'Casual Leave'), (2, 'Medical Leave');
INSERT INTO tblleaverequests (slno, employeeid, leavetypeid, fromdate, todate, noofdays, reason, status, appliedon)
    VALUES (1, 1, 1, '2026-11-02', '2026-11-03', 2, 'Family function', 'A', '2026-10-30');
INSERT INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, subjectid) VALUES (CURDATE() - INTERVAL 1 DAY, 1, 10, 100, 1, 1, 1);
INSERT INTO tblabsentees (doa, studentid, periodno, subjectid) VALUES (CURDATE() - INTERVAL 1 DAY, 2, 1, 1);
REPLACE INTO tbltimetable VALUES (1, 10, 100, 1, DAYOFWEEK(CURDATE()), 5, 1, 0, 1);
