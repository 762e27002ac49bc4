-- Made-up leave requests and class work adjusted for them (on attendance.sql, classattendance.sql, lessonplans.sql and
-- dashboard.sql): employee 3 heads the Mathematics department.
DELETE FROM tblclassadjustments;
INSERT INTO tblemployees VALUES (3, 'Dr. Sen', 1, 'HOD', 'E003', 'T'), (4, 'Mr. Das', 2, 'Principal', 'E004', 'T');
INSERT INTO tblleaverequests (slno, employeeid, leavetypeid, fromdate, todate, noofdays, reason, status, appliedon)
    VALUES (2, 1, 2, '2026-12-07', '2026-12-07', 1, 'Fever', 'P', '2026-12-06'), (3, 2, 1, '2026-12-08', '2026-12-08', 1, 'Travel', 'D', '2026-12-01');
INSERT INTO tblclassadjustments (slno, doa, cid, branchid, semesterid, sectionid, periodno, subjectid, batchid, substituteid, employeeid, approvalbyfaculty)
    VALUES (2, '2026-12-07', 1, 10, 100, 1, 1, 1, 0, 2, 1, 'Yes');
DELETE FROM leave_attachments; DELETE FROM tblcounsellingstudents; DELETE FROM tblcounsellingcomments;
INSERT INTO leave_attachments (category, leaveid, htnoorempid, File, Size) VALUES ('Leave', '2', 'rao', 'medical.jpg', 4),
    ('Leave', '2', 'iyer', 'other.jpg', 4);
INSERT INTO tblcounsellingstudents VALUES (1, 1), (1, 3);
INSERT INTO tblcounsellingcomments (slno, staffid, studentid, staffcomments, stdcomments, staffcomdate)
    VALUES (1, 1, 1, 'Attendance is low', 'Will improve', '2026-12-02');
UPDATE tblassignments SET attachment = 'sheet_1.pdf' WHERE assignmentid = 1;
