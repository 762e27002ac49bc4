-- Made-up substitute and lab subjects, batches, a detained student and extra classes (on attendance.sql).
DELETE FROM tblextraclasses; DELETE FROM tblofflinefiles; DELETE FROM tblpromotions; DELETE FROM tblsubstitutesubjects;
DROP TABLE IF EXISTS tblprevattendance_1_10_100;
INSERT INTO tblsubjects VALUES (4, 'Applied Maths', 'AM', 1, 10, 100, 'S'), (5, 'Engineering Physics', 'EP', 1, 10, 100, 'S'),
    (6, 'Programming Lab', 'PL', 1, 10, 100, 'L');
UPDATE tblrollnumbers SET batchid = 1 WHERE studentid IN (1, 2);
UPDATE tblrollnumbers SET batchid = 2 WHERE studentid = 3;
INSERT INTO tblpromotions VALUES (3, 100, 'D', 'A', 'Shortage of attendance', 2026);
INSERT INTO tblextraclasses (classon, cid, branchid, semesterid, sectionid, subjectid, noofperiods, batchid, noofbatches)
    VALUES ('2026-12-05', 1, 10, 100, 1, 6, 2, 1, 2);
