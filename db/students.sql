-- Stored procedures: students' electives and specializations, marks, and assignments. Parameters share the columns'
-- names, so every column is named with its table's alias.
DELIMITER //

-- The specializations offered to a class (course, branch, semester) with subjects in the semester, its students of a
-- batch (0: any), their elective subjects, and the subjects of each specialization.
CREATE PROCEDURE co_getstudentselectives(IN courseid INT, IN batch INT, IN branchid INT, IN semesterid INT)
BEGIN
    SELECT DISTINCT sp.serialno AS electiveid, sp.specialization AS ElectiveArea
    FROM tblbranchspecializations bs INNER JOIN tblspecializations sp ON sp.serialno = bs.serialno
        INNER JOIN tblspecializationsubjects ss ON ss.serialno = sp.serialno INNER JOIN tblsubjects su ON su.subjectid = ss.subjectid
    WHERE bs.branchid = branchid AND su.branchid = branchid AND su.semesterid = semesterid ORDER BY sp.serialno;
    SELECT r.studentid AS StudentId, r.rollno AS RollNo, st.studentname AS StudentName
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND (batch = 0 OR s.batch = batch) ORDER BY r.rollno;
    SELECT e.studentid AS StudentId, e.subjectid AS electiveid
    FROM tblstudentelectives e INNER JOIN tblrollnumbers r ON r.studentid = e.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid;
    SELECT ss.serialno AS electiveid, su.subjectcode AS shortform, su.subjectid
    FROM tblspecializationsubjects ss INNER JOIN tblsubjects su ON su.subjectid = ss.subjectid
        INNER JOIN tblbranchspecializations bs ON bs.serialno = ss.serialno AND bs.branchid = branchid
    WHERE su.branchid = branchid AND su.semesterid = semesterid ORDER BY ss.serialno, su.subjectcode;
END //

-- Clears the elective subjects of a semester chosen by the students of a branch's semester.
CREATE PROCEDURE co_clearstudentselectives(IN branchid INT, IN semesterid INT)
BEGIN
    DELETE e FROM tblstudentelectives e INNER JOIN tblrollnumbers r ON r.studentid = e.studentid
        INNER JOIN tblspecializationsubjects ss ON ss.subjectid = e.subjectid INNER JOIN tblsubjects su ON su.subjectid = e.subjectid
    WHERE r.branchid = branchid AND r.semesterid = semesterid AND su.semesterid = semesterid;
END //

-- Records a student's elective subject (0: none).
CREATE PROCEDURE co_savestudentelective(IN studentid INT, IN electiveid SMALLINT)
BEGIN
    INSERT IGNORE INTO tblstudentelectives (studentid, subjectid) SELECT studentid, electiveid FROM DUAL WHERE electiveid > 0;
END //

CREATE PROCEDURE co_getspecializations()
BEGIN
    SELECT sp.serialno, sp.specialization FROM tblspecializations sp ORDER BY sp.specialization;
END //

-- Adds (I), renames (U) or deletes (D, with its mappings) a specialization.
CREATE PROCEDURE co_insertupdatespecialization(IN mode CHAR(1), IN serialno INT, IN specialization VARCHAR(100))
BEGIN
    IF mode = 'I' THEN
        INSERT INTO tblspecializations (specialization) VALUES (specialization);
        SELECT 'Specialization added' AS message;
    ELSEIF mode = 'U' THEN
        UPDATE tblspecializations sp SET sp.specialization = specialization WHERE sp.serialno = serialno;
        SELECT 'Specialization saved' AS message;
    ELSE
        DELETE FROM tblbranchspecializations WHERE tblbranchspecializations.serialno = serialno;
        DELETE FROM tblspecializations WHERE tblspecializations.serialno = serialno;
        SELECT 'Specialization deleted' AS message;
    END IF;
END //

-- A branch's specializations, then the ones it does not offer.
CREATE PROCEDURE co_getbranchspecializations(IN branchid INT)
BEGIN
    SELECT sp.serialno, sp.specialization FROM tblspecializations sp
    WHERE sp.serialno IN (SELECT bs.serialno FROM tblbranchspecializations bs WHERE bs.branchid = branchid) ORDER BY sp.specialization;
    SELECT sp.serialno, sp.specialization FROM tblspecializations sp
    WHERE sp.serialno NOT IN (SELECT bs.serialno FROM tblbranchspecializations bs WHERE bs.branchid = branchid) ORDER BY sp.specialization;
END //

CREATE PROCEDURE co_clearbranchspecializations(IN branchid INT)
BEGIN
    DELETE FROM tblbranchspecializations WHERE tblbranchspecializations.branchid = branchid;
END //

CREATE PROCEDURE co_savebranchspecialization(IN branchid INT, IN serialno INT)
BEGIN
    INSERT INTO tblbranchspecializations (branchid, serialno) VALUES (branchid, serialno);
END //

-- Each branch of a course with its specializations.
CREATE PROCEDURE co_getcoursespecializations(IN courseid INT)
BEGIN
    SELECT b.branchname, sp.specialization
    FROM tblbranches b INNER JOIN tblbranchspecializations bs ON bs.branchid = b.branchid INNER JOIN tblspecializations sp ON sp.serialno = bs.serialno
    WHERE b.courseid = courseid ORDER BY b.branchname, sp.specialization;
END //

-- A student's marks in the internal exams of the present semester: the student, the class, the marks, each exam's
-- total and absences, the exams held, the class's subjects and the semester's exams.
CREATE PROCEDURE co_showstudentpresentperformance(IN rollno VARCHAR(20))
BEGIN
    DECLARE sid INT;
    DECLARE course INT;
    DECLARE branch INT;
    DECLARE semester INT;
    SELECT r.studentid, r.cid, r.branchid, r.semesterid INTO sid, course, branch, semester FROM tblrollnumbers r WHERE r.rollno = rollno;
    SELECT r.rollno AS RollNo, st.studentname AS StudentName FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    WHERE r.studentid = sid;
    SELECT course AS CourseId, branch AS BranchId, semester AS SemesterId;
    SELECT m.examid AS ExamId, m.subjectid AS SubjectId, m.marks AS Marks FROM tblexammarks m WHERE m.studentid = sid;
    SELECT m.examid AS ExamId, SUM(GREATEST(m.marks, 0)) AS Total FROM tblexammarks m WHERE m.studentid = sid GROUP BY m.examid;
    SELECT m.examid AS ExamId, SUM(m.marks < 0) AS Absences FROM tblexammarks m WHERE m.studentid = sid GROUP BY m.examid;
    SELECT DISTINCT x.examid AS ExamId, x.examname AS ExamName FROM tblinternalexams x INNER JOIN tblexammarks m ON m.examid = x.examid
    WHERE m.studentid = sid;
    SELECT su.subjectid AS SubjectId, su.subjectcode AS ShortForm, su.subjecttype AS SubjectType FROM tblsubjects su
    WHERE su.courseid = course AND su.branchid = branch AND su.semesterid = semester ORDER BY su.subjectid;
    SELECT x.examid AS ExamId, x.examname AS ExamName FROM tblinternalexams x WHERE x.courseid = course AND x.semesterid = semester
    ORDER BY x.examid;
END //

-- A student's results in the exams before this course, and the student's gender.
CREATE PROCEDURE co_getstudentpastperformance(IN rollno VARCHAR(20))
BEGIN
    SELECT x.examname, x.maxmarks, x.marks, x.result, x.class
    FROM tblexamresults x INNER JOIN tblrollnumbers r ON r.studentid = x.studentid WHERE r.rollno = rollno ORDER BY x.examdate;
    SELECT d.gender FROM tblstudentdetails d INNER JOIN tblrollnumbers r ON r.studentid = d.studentid WHERE r.rollno = rollno;
END //

-- The assignments of a student's class section the student has not answered.
CREATE PROCEDURE co_showassignmentsforstudent(IN rollno VARCHAR(20))
BEGIN
    SELECT a.assignmentid AS ID, su.subjectname AS SubjectName, a.givenon AS Date, a.title AS Assignment,
        COALESCE(a.attachment, '') AS Attachments, a.duedate AS DueDate
    FROM tblassignments a INNER JOIN tblsubjects su ON su.subjectid = a.subjectid
        INNER JOIN tblrollnumbers r ON r.branchid = su.branchid AND r.semesterid = su.semesterid AND r.sectionid = a.sectionid
    WHERE r.rollno = rollno AND NOT EXISTS (SELECT 1 FROM tblassignmentresponses p WHERE p.assignmentid = a.assignmentid AND p.rollno = r.rollno)
    ORDER BY a.duedate;
END //

-- Records a student's answer to an assignment.
CREATE PROCEDURE co_savestudentsresponse(IN assignmentid INT, IN rollno VARCHAR(20), IN filename VARCHAR(200), IN remarks VARCHAR(500))
BEGIN
    INSERT INTO tblassignmentresponses (assignmentid, rollno, filename, remarks, submittedon)
    VALUES (assignmentid, rollno, NULLIF(filename, ''), remarks, NOW())
    ON DUPLICATE KEY UPDATE filename = NULLIF(VALUES(filename), ''), remarks = VALUES(remarks), submittedon = NOW();
    SELECT 'Assignment submitted' AS message;
END //

DELIMITER ;
