-- Made-up courses, classes, students and attendance for the attendance tests.
DELETE FROM tblcourses; DELETE FROM tblbranches; DELETE FROM tblyears; DELETE FROM tblsemesters;
DELETE FROM tblstudents; DELETE FROM tblrollnumbers; DELETE FROM tblclassesheld; DELETE FROM tblabsentees;
DELETE FROM tblsubjects; DELETE FROM tblmonthlyattendance; DELETE FROM tblacademiccalender;
DELETE FROM tblholidays; DELETE FROM tblstudentelectives;
INSERT INTO tblcourses VALUES (1, 'B.Tech', 0), (2, 'MBA', 1), (3, 'Diploma', 0);
INSERT INTO tblbranches VALUES (10, 1, 'Computer Science', 'CSE'), (11, 1, 'Electronics', 'ECE');
INSERT INTO tblyears VALUES (1, 'I Year'), (2, 'II Year');
INSERT INTO tblsemesters VALUES (100, 1, 1, 'I Year I Sem', 2026), (101, 1, 2, 'II Year I Sem', 2025),
    (102, 1, 2, 'II Year II Sem', NULL), (300, 3, 1, 'I Year', 2026);
INSERT INTO tblstudents VALUES (1, 'Anil'), (2, 'Bina'), (3, 'Chitra'), (4, 'Dev');
INSERT INTO tblrollnumbers VALUES (1, '26A01', 1, 10, 100, 1, 0), (2, '26A02', 1, 10, 100, 1, 0),
    (3, '26A03', 1, 10, 100, 1, 0), (4, '26A04', 1, 11, 100, 1, 0);
INSERT INTO tblsubjects VALUES (1, 'Mathematics', 'M1', 1, 10, 100, 'T'), (2, 'Physics', 'PHY', 1, 10, 100, 'T'),
    (3, 'Circuits', 'CIR', 1, 11, 100, 'T');
INSERT INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, subjectid) VALUES
    ('2026-12-01', 1, 10, 100, 1, 1, 1), ('2026-12-01', 1, 10, 100, 1, 2, 2), ('2026-12-02', 1, 10, 100, 1, 1, 1),
    ('2026-12-01', 1, 11, 100, 1, 1, 3), ('2026-11-20', 1, 10, 100, 1, 1, 1);
INSERT INTO tblabsentees (doa, studentid, periodno) VALUES
    ('2026-12-01', 1, 1), ('2026-12-01', 1, 2), ('2026-12-01', 2, 2), ('2026-12-02', 3, 1), ('2026-11-20', 4, 1);
INSERT INTO tblacademiccalender VALUES (100, '2026-07-01', '2026-10-31', 'Instruction'), (100, '2026-11-02', '2026-11-14', 'Mid examinations'),
    (100, '2026-11-16', '2026-12-31', 'Instruction'),
    (101, '2026-07-01', '2026-11-30', 'Instruction');
INSERT INTO tblholidays VALUES ('2026-11-20', 'F', 'Founders day');
