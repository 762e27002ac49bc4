-- Made-up projects, feedback and teaching resources (on attendance.sql, classattendance.sql and lessonplans.sql).
DELETE FROM branch; DELETE FROM tblprojects; DELETE FROM tblprojectreviews; DELETE FROM tblstudentprojects; DELETE FROM feedback_category;
DELETE FROM tblfeedbackquestions; DELETE FROM tblalumnifeedback; DELETE FROM tblalumnifeedbackanswers; DELETE FROM tblactivityfeedback;
DELETE FROM tblresourcetypes; DELETE FROM tblresources;
INSERT INTO branch VALUES ('ALL', 'All departments', 'E'), ('1', 'Mathematics', 'E'), ('2', 'Physics', 'E'), ('9', 'Office', 'A');
DELETE FROM tblemployees WHERE employeeid = 5;
INSERT INTO tblemployees VALUES (5, 'Dr. Kumar', 1, 'Professor', 'E006', 'T');
INSERT INTO tblprojects (projectid, employeeid, projectname, startedon) VALUES (1, 1, 'Graph colouring', '2025-06-01'),
    (2, 1, 'Prime gaps', '2026-06-01'), (3, 5, 'Wavelets', '2026-01-10'), (4, 2, 'Thin films', '2026-02-01');
INSERT INTO tblprojectreviews VALUES (2, '2026-08-01', 20, 'Literature survey done'), (2, '2026-11-01', 60, 'Bounds proved');
INSERT INTO tblstudentprojects (projectid, projectname, batch, abstractfileext) VALUES (101, 'Smart attendance with RFID', '2024', '.doc'),
    (102, 'Library chatbot', '2025', NULL);
INSERT INTO feedback_category (id, cat, active) VALUES (1, 'Alumni', 1), (2, 'Hostel', 1), (3, 'Old survey', 0);
INSERT INTO tblfeedbackquestions (questionid, categoryid, question, activestatus) VALUES (1, 1, 'Teaching', 1), (2, 1, 'Labs', 0),
    (3, 2, 'Food', 1);
INSERT INTO tblalumnifeedback VALUES (1, 1, 1, 10, 2026, 1, 1, 1), (2, 2, 1, 10, 2026, 1, 1, 1), (3, 3, 1, 10, 2026, 1, 1, 2);
INSERT INTO tblalumnifeedbackanswers VALUES (1, 1, 5), (1, 2, 3), (2, 1, 4), (3, 1, 1);
INSERT INTO tblactivityfeedback VALUES (1, 'Sports day', 1, 4), (1, 'Sports day', 2, 5), (1, 'Tech fest', 1, 3), (2, 'Cultural night', 1, 5);
INSERT INTO tblresourcetypes VALUES (1, 'Notes'), (2, 'Question papers');
INSERT INTO tblresources (resourceid, resourcetitle, resourcetypeid, courseid, branchid, semesterid, filename, uploadedby, uploadedon) VALUES
    (1, 'Algebra notes', 1, 1, 10, 100, '.pdf', 1, '2026-12-01'), (2, 'Optics paper', 2, 1, 10, 100, '.doc', 2, '2026-12-02'),
    (3, 'Circuit notes', 1, 1, 11, 100, '.pdf', 1, '2026-12-03');
