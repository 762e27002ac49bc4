-- Made-up specializations, electives, internal marks and assignments (on attendance.sql and certificates.sql).
DELETE FROM tblspecializations; DELETE FROM tblbranchspecializations; DELETE FROM tblspecializationsubjects; DELETE FROM tblstudentelectives;
DELETE FROM tblinternalexams; DELETE FROM tblexammarks; DELETE FROM tblassignments; DELETE FROM tblassignmentresponses;
INSERT INTO tblsubjects VALUES (41, 'Data Mining', 'DM', 1, 10, 100, 'E'), (42, 'Cloud Computing', 'CC', 1, 10, 100, 'E'),
    (43, 'Robotics', 'ROB', 1, 11, 100, 'E');
INSERT INTO tblspecializations (serialno, specialization) VALUES (1, 'Data Science'), (2, 'Systems'), (3, 'Automation');
INSERT INTO tblbranchspecializations VALUES (10, 1), (10, 2);
INSERT INTO tblspecializationsubjects VALUES (1, 41), (2, 42), (3, 43);
INSERT INTO tblstudentelectives VALUES (1, 41);
INSERT INTO tblinternalexams VALUES (1, 'Mid I', 1, 100), (2, 'Mid II', 1, 100);
INSERT INTO tblexammarks VALUES (1, 1, 1, 18), (1, 1, 2, -1), (2, 1, 1, 20);
INSERT INTO tblassignments (assignmentid, subjectid, sectionid, employeeid, title, internaltype, givenon, duedate, attachment) VALUES
    (1, 1, 1, 1, 'Matrices worksheet', 'Assignment', '2026-12-01', '2026-12-10', 'sheet_1.pdf'),
    (2, 2, 1, 1, 'Optics problems', 'Assignment', '2026-12-05', '2026-12-20', NULL);
