-- Stored procedures: extra classes, offline files, substitute subjects and promotions. Parameters share the
-- columns' names, so every column is named with its table's alias.
DELIMITER //

-- Records an extra class (serialno 0) or changes one; the class is the subject's, with the section given.
CREATE PROCEDURE co_saveextraclasswork(IN serialno INT, IN classon VARCHAR(50), IN sectionid SMALLINT, IN subjectid SMALLINT,
    IN noofperiods SMALLINT, IN batchid SMALLINT, IN noofbatches SMALLINT)
main: BEGIN
    DECLARE dt DATE DEFAULT STR_TO_DATE(NULLIF(classon, ''), '%Y-%m-%d');
    IF dt IS NULL THEN
        SELECT 'Enter a valid date' AS message;
        LEAVE main;
    END IF;
    IF serialno > 0 THEN
        UPDATE tblextraclasses e SET e.classon = dt, e.sectionid = sectionid, e.subjectid = subjectid, e.noofperiods = noofperiods,
            e.batchid = batchid, e.noofbatches = noofbatches WHERE e.serialno = serialno;
        SELECT 'Extra class updated' AS message;
    ELSE
        INSERT INTO tblextraclasses (classon, cid, branchid, semesterid, sectionid, subjectid, noofperiods, batchid, noofbatches)
        SELECT dt, sub.courseid, sub.branchid, sub.semesterid, sectionid, subjectid, noofperiods, batchid, noofbatches
        FROM tblsubjects sub WHERE sub.subjectid = subjectid;
        SELECT IF(ROW_COUNT() > 0, 'Extra class saved', 'Select the subject') AS message;
    END IF;
END //

-- A class's extra classes on a date (dd/mm/yyyy).
CREATE PROCEDURE co_getextraclassworks(IN courseid INT, IN branchid INT, IN semesterid INT, IN sectionid SMALLINT, IN classon VARCHAR(50))
BEGIN
    SELECT e.serialno AS SerialNo, e.subjectid AS SubjectId, sub.subjectname AS SubjectName, e.batchid AS BatchId, e.noofperiods AS NoOfPeriods
    FROM tblextraclasses e INNER JOIN tblsubjects sub ON sub.subjectid = e.subjectid
    WHERE e.cid = courseid AND e.branchid = branchid AND e.semesterid = semesterid AND e.sectionid = sectionid
      AND e.classon = STR_TO_DATE(classon, '%d/%m/%Y')
    ORDER BY e.serialno;
END //

CREATE PROCEDURE co_deleteextraclasswork(IN serialno INT)
BEGIN
    DELETE e FROM tblextraclasses e WHERE e.serialno = serialno;
    SELECT IF(ROW_COUNT() > 0, 'Extra class deleted', 'No such extra class') AS message;
END //

-- All extra classes held on a date (dd/mm/yyyy); no batch for the whole class.
CREATE PROCEDURE co_getextraclassworkreport(IN classeson VARCHAR(50))
BEGIN
    SELECT c.coursename AS CourseName, s.semestername AS SemesterName, COALESCE(b.branchcode, '') AS Branch, e.sectionid AS SectionId,
        NULLIF(e.batchid, 0) AS BatchId, sub.subjectname AS SubjectName
    FROM tblextraclasses e INNER JOIN tblsubjects sub ON sub.subjectid = e.subjectid INNER JOIN tblcourses c ON c.courseid = e.cid
    INNER JOIN tblsemesters s ON s.semesterid = e.semesterid LEFT JOIN tblbranches b ON b.branchid = e.branchid
    WHERE e.classon = STR_TO_DATE(classeson, '%d/%m/%Y')
    ORDER BY c.coursename, s.semesterid, b.branchcode, e.sectionid;
END //

-- A file uploaded from an offline tool, kept for its report type.
CREATE PROCEDURE co_exportfile(IN reporttype VARCHAR(20), IN filename VARCHAR(260), IN content LONGBLOB)
BEGIN
    INSERT INTO tblofflinefiles (reporttype, filename, content, uploadedon) VALUES (reporttype, filename, content, NOW());
    SELECT CONCAT(filename, ' uploaded (', LENGTH(content), ' bytes)') AS message;
END //

-- A class's subjects (regulation SS for the substitute subjects, of type S), its detained students and the
-- substitutes saved for them.
CREATE PROCEDURE co_getstudentsforsubjectsubstitute(IN courseid INT, IN branchid INT, IN semesterid INT)
BEGIN
    SELECT sub.subjectid, sub.subjectcode AS shortform, IF(sub.subjecttype = 'S', 'SS', 'R') AS regulation FROM tblsubjects sub
    WHERE sub.courseid = courseid AND sub.branchid = branchid AND sub.semesterid = semesterid ORDER BY sub.subjectid;
    SELECT r.studentid, r.rollno, st.studentname, s.batch AS acadamicbatch
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    INNER JOIN tblpromotions p ON p.studentid = r.studentid AND p.semesterid = r.semesterid AND p.promotestatus = 'D'
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid ORDER BY r.rollno;
    SELECT ss.studentid, ss.regulationsubject, ss.substitutesubject FROM tblsubstitutesubjects ss
    INNER JOIN tblrollnumbers r ON r.studentid = ss.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid;
END //

CREATE PROCEDURE co_savesubstitutesubject(IN studentid INT, IN semesterid SMALLINT, IN regulationsubject SMALLINT,
    IN substitutesubject SMALLINT, IN acadamicbatch SMALLINT)
BEGIN
    INSERT INTO tblsubstitutesubjects (studentid, semesterid, regulationsubject, substitutesubject, acadamicbatch)
    VALUES (studentid, semesterid, regulationsubject, substitutesubject, acadamicbatch);
END //

-- A course's semesters with the academic year each was studied in.
CREATE PROCEDURE co_getsemesters(IN courseid INT)
BEGIN
    SELECT s.semesterid, s.semestername, s.batch AS accyear FROM tblsemesters s WHERE s.courseid = courseid ORDER BY s.semesterid;
END //

-- A class's students with their promotion status (P unless detained) and why they were detained.
CREATE PROCEDURE co_getstudentsforpromotions(IN courseid INT, IN branchid INT, IN semesterid INT, IN section SMALLINT)
BEGIN
    SELECT r.studentid AS StudentId, r.rollno AS RollNo, st.studentname AS StudentName, COALESCE(p.promotestatus, 'P') AS PromoteStatus,
        p.detainedby AS DetainedBy, COALESCE(p.remarks, '') AS Remarks
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    LEFT JOIN tblpromotions p ON p.studentid = r.studentid AND p.semesterid = r.semesterid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section
    ORDER BY r.rollno;
END //

-- Before a class is promoted: the table its attendance summary is kept in and its number of sections, or why it can not be
-- (no next semester, or, when checkforstudents, students of the course, branch and section already in it).
CREATE PROCEDURE co_checkpromotion(IN courseid INT, IN semesterid INT, IN branchid INT, IN section SMALLINT, IN checkforstudents BIT, OUT previousattendancetable VARCHAR(100),
    OUT noofsections INT, OUT message VARCHAR(200))
BEGIN
    SET message = '', previousattendancetable = '';
    SELECT IFNULL(MAX(r.sectionid), 0) INTO noofsections FROM tblrollnumbers r
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid;
    IF NOT EXISTS (SELECT 1 FROM tblsemesters s WHERE s.courseid = courseid AND s.semesterid > semesterid) THEN
        SET message = 'There is no semester after this one to promote to';
    ELSEIF checkforstudents AND EXISTS (SELECT 1 FROM tblrollnumbers r WHERE r.cid = courseid AND r.branchid = branchid AND r.sectionid = section
        AND r.semesterid = (SELECT MIN(s.semesterid) FROM tblsemesters s WHERE s.courseid = courseid AND s.semesterid > semesterid)) THEN
        SET message = 'The next semester already holds students of this course and branch';
    ELSE
        SET previousattendancetable = CONCAT('tblprevattendance_', courseid, '_', branchid, '_', semesterid);
    END IF;
END //

-- A student promoted (status P) to the course's next semester, or detained in this one (detainedby gives why).
CREATE PROCEDURE co_promotestudent(IN studentid INT, IN semesterid INT, IN status CHAR(1), IN acadamicyear SMALLINT)
BEGIN
    DECLARE nextsemester INT;
    SELECT MIN(n.semesterid) INTO nextsemester FROM tblsemesters s INNER JOIN tblsemesters n ON n.courseid = s.courseid AND n.semesterid > s.semesterid
    WHERE s.semesterid = semesterid;
    INSERT INTO tblpromotions (studentid, semesterid, promotestatus, detainedby, acadamicyear)
    VALUES (studentid, semesterid, IF(status = 'P', 'P', 'D'), IF(status = 'P', NULL, status), acadamicyear)
    ON DUPLICATE KEY UPDATE promotestatus = VALUES(promotestatus), detainedby = VALUES(detainedby), acadamicyear = VALUES(acadamicyear);
    IF status = 'P' THEN
        UPDATE tblrollnumbers r SET r.semesterid = nextsemester WHERE r.studentid = studentid AND r.semesterid = semesterid;
    END IF;
END //

-- A class's attendance by subject: subjects held, held counts by batch, held counts by student, students,
-- classes attended by student, subjects offered and the electives offered.
CREATE PROCEDURE co_getclassattendance(IN courseid INT, IN branchid INT, IN semesterid INT, IN section SMALLINT,
    IN fromdate VARCHAR(50), IN todate VARCHAR(50))
BEGIN
    SELECT DISTINCT sub.subjectid AS SubjectId, sub.subjecttype AS SubjectType FROM tblclassesheld h
    INNER JOIN tblsubjects sub ON sub.subjectid = h.subjectid
    WHERE h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.sectionid = section;
    SELECT h.subjectid AS SubjectId, CAST(IF(h.batch = '', 0, h.batch) AS SIGNED) AS Batch, COUNT(*) AS HeldCount FROM tblclassesheld h
    WHERE h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.sectionid = section
    GROUP BY h.subjectid, h.batch;
    SELECT r.studentid AS StudentId, h.subjectid AS SubjectId, COUNT(*) AS HeldCount
    FROM tblrollnumbers r INNER JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid
        AND h.sectionid = r.sectionid AND (h.batch = '' OR h.batch = r.batchid)
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section
    GROUP BY r.studentid, h.subjectid;
    SELECT r.studentid AS StudentId, r.batchid AS BatchId FROM tblrollnumbers r
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section;
    SELECT r.studentid AS StudentId, h.subjectid AS SubjectId, SUM(a.studentid IS NULL) AS AttendCount
    FROM tblrollnumbers r INNER JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid
        AND h.sectionid = r.sectionid AND (h.batch = '' OR h.batch = r.batchid)
    LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section
    GROUP BY r.studentid, h.subjectid;
    SELECT sub.subjectid, sub.subjectname FROM tblsubjects sub
    WHERE sub.courseid = courseid AND sub.branchid = branchid AND sub.semesterid = semesterid;
    SELECT sub.subjectid AS electiveid FROM tblsubjects sub
    WHERE sub.courseid = courseid AND sub.branchid = branchid AND sub.semesterid = semesterid AND sub.subjecttype = 'Z';
END //

-- The lab batches of a class's section.
CREATE PROCEDURE co_getbatches(IN courseid INT, IN branchid INT, IN semesterid INT, IN sectionid SMALLINT)
BEGIN
    SELECT DISTINCT r.batchid FROM tblrollnumbers r
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = sectionid AND r.batchid > 0
    ORDER BY r.batchid;
END //

DELIMITER ;
