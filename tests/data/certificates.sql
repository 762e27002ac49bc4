-- Made-up transfer certificates (on attendance.sql).
DELETE FROM tbltcdetails;
INSERT INTO tbltcdetails VALUES (1, '2026-11-01', '2026-11-15', '2026-11-20', NULL), (2, '2026-11-02', '2026-11-15', '2026-11-21', NULL),
    (4, '2026-10-01', '2026-10-10', '2026-10-12', '2026-10-20');
-- Made-up student records, exams and fees for the certificates.
DELETE FROM tblstudentdetails; DELETE FROM tblcoursedurations; DELETE FROM tblexamresults; DELETE FROM tblstudentfees;
DELETE FROM tblcertificateserials; DELETE FROM tblissuedcertificates; DELETE FROM tblstudycertificates;
INSERT INTO tblstudentdetails (studentid, lastname, gender, fathername, dob, address, admissionno, joinedbatch, leftthecollege, recordtype,
    roomno, cgpa, wardenstarred, narration, administrator, companyname, companyplace) VALUES
    (1, 'Rao', 'M', 'Ramesh Rao', '2008-03-15', '12 Hill Road, Guntur', 'AD101', 2026, 0, 'Reported', 'H-12', 8.25, 1, 'Class representative',
        'The Manager', 'State Bank', 'Guntur'),
    (2, 'Devi', 'F', 'Suresh Kumar', '2008-07-04', '4 Lake View, Vijayawada', 'AD102', 2026, 0, 'OverWritten', NULL, NULL, 0, NULL,
        'The Director', 'City Water Board', 'Vijayawada'),
    (3, 'Iyer', 'F', 'Mohan Iyer', '2007-12-01', '9 Park Street, Nellore', 'AD103', 2026, 1, 'Reported', NULL, NULL, 0, NULL, NULL, NULL, NULL);
INSERT INTO tblcoursedurations VALUES (1, 4);
INSERT INTO tblexamresults VALUES (1, 'SSC', '2023-04-10', 600, 210, 540, 0, 'PASS', 'First'),
    (1, 'Intermediate', '2025-03-20', 1000, 350, 910, 0, 'PASS', 'Distinction'),
    (1, 'EAMCET', '2025-05-15', 160, 40, 120, 0, 'PASS', 'Rank 1520'),
    (2, 'SSC', '2023-04-10', 600, 210, 450, 0, 'PASS', 'First');
SET @ay = co_academicyear();
INSERT INTO tblstudentfees VALUES (1, @ay, 'Tuition fee', 35000), (1, @ay, 'Bus fee', 0), (1, '2019-2020', 'Tuition fee', 9999),
    (2, @ay, 'Tuition fee', 20000);
INSERT INTO tblcertificateserials VALUES ('SC', 7);
