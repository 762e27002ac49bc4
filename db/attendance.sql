-- Stored procedures: courses, branches, semesters and attendance.
DELIMITER //

CREATE PROCEDURE co_getcourses(IN pg INT, OUT ret_val INT)
BEGIN
    SELECT courseid, coursename FROM tblcourses WHERE pg = 1 OR ispg = 0 ORDER BY coursename;
    SET ret_val = 0;
END //

CREATE PROCEDURE co_getSemestersAndBranches(OUT ret_val INT, IN courseid INT)
BEGIN
    SELECT b.branchid, b.branchname FROM tblbranches b WHERE b.courseid = courseid ORDER BY b.branchname;
    SELECT s.semesterid, s.semestername, COALESCE(CAST(s.batch AS CHAR), '') AS batch
    FROM tblsemesters s WHERE s.courseid = courseid ORDER BY s.semesterid;
    SET ret_val = 0;
END //

-- Daily attendance over a date range for a course (0: all), branch (-1: all) and year-semester (-1: all).
-- A student is absent on a day when absent in any period of it. Parameters share the columns' names,
-- so every column is named with its table's alias.
CREATE PROCEDURE co_getdailyattendence(IN courseid INT, IN branchid INT, IN semesterid INT,
    IN fromdate VARCHAR(50), IN todate VARCHAR(50), OUT chrErrMsg VARCHAR(1000))
main: BEGIN
    DECLARE dtfrom DATE DEFAULT STR_TO_DATE(NULLIF(fromdate, ''), '%Y-%m-%d');
    DECLARE dtto DATE DEFAULT STR_TO_DATE(NULLIF(todate, ''), '%Y-%m-%d');
    SET chrErrMsg = '';
    IF dtfrom IS NULL OR dtto IS NULL THEN
        SET chrErrMsg = 'Enter valid from and to dates';
        LEAVE main;
    END IF;
    IF dtfrom > dtto THEN
        SET chrErrMsg = 'From date must not be after to date';
        LEAVE main;
    END IF;

    DROP TEMPORARY TABLE IF EXISTS tmpclasses;
    CREATE TEMPORARY TABLE tmpclasses AS
        SELECT r.studentid, r.cid, r.branchid, r.semesterid, r.sectionid, s.yearid
        FROM tblrollnumbers r INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
        WHERE (courseid = 0 OR r.cid = courseid) AND (branchid = -1 OR r.branchid = branchid)
          AND (semesterid = -1 OR r.semesterid = semesterid);

    SELECT t.cid, t.branchid, t.yearid, t.sectionid, COUNT(*) AS noofstudents
    FROM tmpclasses t GROUP BY t.cid, t.branchid, t.yearid, t.sectionid;

    SELECT DISTINCT DATE_FORMAT(h.doa, '%d/%m/%Y') AS doa, h.doa AS dtdoa, h.cid, h.branchid, s.yearid, h.sectionid
    FROM tblclassesheld h INNER JOIN tblsemesters s ON s.semesterid = h.semesterid
    WHERE h.doa BETWEEN dtfrom AND dtto AND (courseid = 0 OR h.cid = courseid)
      AND (branchid = -1 OR h.branchid = branchid) AND (semesterid = -1 OR h.semesterid = semesterid);

    SELECT c.cid, c.branchid, c.yearid, c.sectionid, DATE_FORMAT(a.doa, '%d/%m/%Y') AS doa, COUNT(DISTINCT a.studentid) AS noofabsentees
    FROM tblabsentees a INNER JOIN tmpclasses c ON c.studentid = a.studentid
    WHERE a.doa BETWEEN dtfrom AND dtto
    GROUP BY c.cid, c.branchid, c.yearid, c.sectionid, a.doa;

    SELECT c.courseid, c.coursename FROM tblcourses c WHERE c.courseid IN (SELECT t.cid FROM tmpclasses t) ORDER BY c.coursename;

    SELECT b.branchid, b.branchcode AS branch FROM tblbranches b WHERE b.branchid IN (SELECT t.branchid FROM tmpclasses t);

    SELECT DISTINCT s.courseid, s.yearid, y.yearname
    FROM tblsemesters s INNER JOIN tblyears y ON y.yearid = s.yearid
    WHERE s.semesterid IN (SELECT t.semesterid FROM tmpclasses t) ORDER BY s.courseid, s.yearid;

    DROP TEMPORARY TABLE tmpclasses;
END //

-- One student's attendance of a day from an offline export: periods holds a letter a period, A for absent.
CREATE PROCEDURE co_Insert_Student_Attendence_New(IN doattendence DATE, IN courseid INT, IN branchid INT, IN semesterid INT,
    IN rollno INT, IN periods VARCHAR(10), IN batch VARCHAR(5), IN exportedby VARCHAR(15), IN sectionid SMALLINT, IN fnids SMALLINT)
BEGIN
    DECLARE i INT DEFAULT 1;
    WHILE i <= CHAR_LENGTH(periods) DO
        INSERT IGNORE INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, batch)
        VALUES (doattendence, courseid, branchid, semesterid, sectionid, i, COALESCE(batch, ''));
        IF SUBSTRING(periods, i, 1) = 'A' THEN
            REPLACE INTO tblabsentees (doa, studentid, periodno, exportedby, fnid)
            VALUES (doattendence, rollno, i, exportedby, fnids);
        END IF;
        SET i = i + 1;
    END WHILE;
END //

CREATE PROCEDURE co_getsections(IN courseid INT, IN branchid INT, IN semesterid INT)
BEGIN
    SELECT DISTINCT r.sectionid FROM tblrollnumbers r
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid ORDER BY r.sectionid;
END //

-- A class's attendance over a date range: a row a student with the classes attended in each subject
-- held (one column a subject), then the classes held in each subject; a message alone when none was held.
CREATE PROCEDURE co_getallstudentsattendance(IN courseid INT, IN branchid INT, IN semesterid INT, IN sectionid SMALLINT,
    IN fromdate VARCHAR(50), IN todate VARCHAR(50), IN coursename VARCHAR(100), IN branchcode VARCHAR(20))
main: BEGIN
    DECLARE dtfrom DATE DEFAULT STR_TO_DATE(NULLIF(fromdate, ''), '%Y-%m-%d');
    DECLARE dtto DATE DEFAULT STR_TO_DATE(NULLIF(todate, ''), '%Y-%m-%d');
    DROP TEMPORARY TABLE IF EXISTS tmpsubjectsheld;
    CREATE TEMPORARY TABLE tmpsubjectsheld AS
        SELECT h.subjectid, COALESCE(MAX(s.subjectcode), 'Periods') AS subject, COUNT(*) AS ClassesHeld
        FROM tblclassesheld h LEFT JOIN tblsubjects s ON s.subjectid = h.subjectid
        WHERE h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.sectionid = sectionid
          AND h.doa BETWEEN dtfrom AND dtto
        GROUP BY h.subjectid;
    IF (SELECT COUNT(*) FROM tmpsubjectsheld) = 0 THEN
        SELECT 'No classes were held for the class in the given dates' AS message;
        DROP TEMPORARY TABLE tmpsubjectsheld;
        LEAVE main;
    END IF;
    SELECT GROUP_CONCAT(CONCAT('SUM(h.subjectid = ', t.subjectid, ' AND a.studentid IS NULL) AS `', REPLACE(t.subject, '`', ''), '`')
        ORDER BY t.subjectid SEPARATOR ', ') INTO @attendedcolumns FROM tmpsubjectsheld t;
    SET @attendancesql = CONCAT('SELECT ROW_NUMBER() OVER (ORDER BY r.rollno) AS SNO, r.rollno AS `Roll No`, st.studentname AS `Name`, ',
        @attendedcolumns, ' FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid ',
        'INNER JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid ',
        'AND h.sectionid = r.sectionid AND (h.batch = '''' OR h.batch = r.batchid) AND h.doa BETWEEN ? AND ? ',
        'LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno ',
        'WHERE r.cid = ? AND r.branchid = ? AND r.semesterid = ? AND r.sectionid = ? ',
        'GROUP BY r.studentid, r.rollno, st.studentname ORDER BY r.rollno');
    PREPARE attendance FROM @attendancesql;
    EXECUTE attendance USING dtfrom, dtto, courseid, branchid, semesterid, sectionid;
    DEALLOCATE PREPARE attendance;
    SELECT t.subject, t.ClassesHeld FROM tmpsubjectsheld t ORDER BY t.subjectid;
    DROP TEMPORARY TABLE tmpsubjectsheld;
END //

-- One student's attendance a day over a date range: P or A in each period held, - where none was held.
-- No table for an unknown roll number.
CREATE PROCEDURE co_getstudentattendance(IN rollno VARCHAR(20), IN fromdate VARCHAR(50), IN todate VARCHAR(50),
    OUT studentname VARCHAR(100), OUT course VARCHAR(100), OUT semester VARCHAR(50), OUT branch VARCHAR(100))
main: BEGIN
    DECLARE dtfrom DATE DEFAULT STR_TO_DATE(NULLIF(fromdate, ''), '%Y-%m-%d');
    DECLARE dtto DATE DEFAULT STR_TO_DATE(NULLIF(todate, ''), '%Y-%m-%d');
    DECLARE id INT;
    DECLARE periods INT;
    DECLARE i INT DEFAULT 1;
    SELECT r.studentid, st.studentname, c.coursename, s.semestername, COALESCE(b.branchname, '')
    INTO id, studentname, course, semester, branch
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    INNER JOIN tblcourses c ON c.courseid = r.cid INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    LEFT JOIN tblbranches b ON b.branchid = r.branchid
    WHERE r.rollno = rollno;
    IF id IS NULL OR dtfrom IS NULL OR dtto IS NULL THEN
        LEAVE main;
    END IF;
    SELECT COALESCE(MAX(h.periodno), 0) INTO periods FROM tblclassesheld h INNER JOIN tblrollnumbers r
        ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid
    WHERE r.studentid = id AND h.doa BETWEEN dtfrom AND dtto;
    SET @periodcolumns = '';
    WHILE i <= periods DO
        SET @periodcolumns = CONCAT(@periodcolumns, ', COALESCE(MAX(CASE WHEN h.periodno = ', i,
            ' THEN IF(a.studentid IS NULL, ''P'', ''A'') END), ''-'') AS `Period ', i, '`');
        SET i = i + 1;
    END WHILE;
    SET @studentsql = CONCAT('WITH RECURSIVE days AS (SELECT CAST(? AS DATE) AS doa UNION ALL ',
        'SELECT doa + INTERVAL 1 DAY FROM days WHERE doa < ?) SELECT d.doa', @periodcolumns,
        ' FROM days d INNER JOIN tblrollnumbers r ON r.studentid = ? ',
        'LEFT JOIN tblclassesheld h ON h.doa = d.doa AND h.cid = r.cid AND h.branchid = r.branchid ',
        'AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid AND (h.batch = '''' OR h.batch = r.batchid) ',
        'LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno ',
        'GROUP BY d.doa ORDER BY d.doa');
    PREPARE attendance FROM @studentsql;
    EXECUTE attendance USING dtfrom, dtto, id;
    DEALLOCATE PREPARE attendance;
END //

-- Recounts each student's classes held and attended a subject in a month for a class.
CREATE PROCEDURE co_recalculatemonthlyattendance(IN courseid INT, IN branchid INT, IN semesterid INT, IN sectionid SMALLINT,
    IN month VARCHAR(2), IN year INT)
BEGIN
    DELETE m FROM tblmonthlyattendance m INNER JOIN tblrollnumbers r ON r.studentid = m.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = sectionid
      AND m.month = CAST(month AS UNSIGNED) AND m.year = year;
    INSERT INTO tblmonthlyattendance (studentid, subjectid, month, year, classesheld, classesattended)
    SELECT r.studentid, h.subjectid, CAST(month AS UNSIGNED), year, COUNT(*), SUM(a.studentid IS NULL)
    FROM tblrollnumbers r INNER JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid
        AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid AND (h.batch = '' OR h.batch = r.batchid)
    LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = sectionid
      AND MONTH(h.doa) = CAST(month AS UNSIGNED) AND YEAR(h.doa) = year
    GROUP BY r.studentid, h.subjectid;
    SELECT CONCAT('Monthly attendance recalculated for ', COUNT(DISTINCT m.studentid), ' students') AS message
    FROM tblmonthlyattendance m INNER JOIN tblrollnumbers r ON r.studentid = m.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = sectionid
      AND m.month = CAST(month AS UNSIGNED) AND m.year = year;
END //

-- A course's semesters (all when semesterid is -1) and their calendars.
CREATE PROCEDURE co_getacademiccalender(IN courseid INT, IN semesterid INT)
BEGIN
    SELECT s.semesterid AS SemesterId, s.semestername AS SemesterName FROM tblsemesters s
    WHERE s.courseid = courseid AND (semesterid = -1 OR s.semesterid = semesterid) ORDER BY s.semesterid;
    SELECT k.semesterid AS SemesterId, DATE_FORMAT(k.startdate, '%d/%m/%Y') AS StartDate,
        DATE_FORMAT(k.enddate, '%d/%m/%Y') AS EndDate, k.instructiondescription AS InstructionDescription
    FROM tblacademiccalender k INNER JOIN tblsemesters s ON s.semesterid = k.semesterid
    WHERE s.courseid = courseid AND (semesterid = -1 OR s.semesterid = semesterid) ORDER BY k.startdate;
END //

-- The calendar of the semester a student (by roll number) is in.
CREATE PROCEDURE co_getstudentacademiccalender(IN rollno VARCHAR(20))
BEGIN
    DECLARE course INT;
    DECLARE semester INT;
    SELECT r.cid, r.semesterid INTO course, semester FROM tblrollnumbers r WHERE r.rollno = rollno;
    CALL co_getacademiccalender(COALESCE(course, 0), COALESCE(semester, 0));
END //

CREATE PROCEDURE co_getsubjects(IN courseid INT, IN branchid INT, IN semesterid INT)
BEGIN
    SELECT s.subjectid, s.subjectname, s.subjectcode, s.subjectcode AS shortform, s.subjecttype FROM tblsubjects s
    WHERE s.courseid = courseid AND s.branchid = branchid AND s.semesterid = semesterid ORDER BY s.subjectname;
END //

-- The dates a subject was held on (latest first) and the periods it was held in.
CREATE PROCEDURE co_getsubjectclassesheld(IN courseid INT, IN branchid INT, IN semesterid INT, IN subjectid SMALLINT)
BEGIN
    SELECT DISTINCT DATE_FORMAT(h.doa, '%d/%m/%Y') AS doa, h.doa AS dtdoa FROM tblclassesheld h
    WHERE h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.subjectid = subjectid ORDER BY h.doa DESC;
    SELECT DISTINCT h.periodno FROM tblclassesheld h
    WHERE h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.subjectid = subjectid ORDER BY h.periodno;
END //

-- A student's semester attendance: the periods held for the class (after a first row that holds the student's
-- details and batch), the holidays, the periods the student was absent in and the student's electives.
CREATE PROCEDURE co_getstudentdaywiseattendance(IN rollno VARCHAR(20), OUT message VARCHAR(200))
main: BEGIN
    DECLARE id INT;
    DECLARE startdate DATE;
    DECLARE enddate DATE;
    SET message = '';
    SELECT r.studentid, MIN(k.startdate), MAX(k.enddate) INTO id, startdate, enddate
    FROM tblrollnumbers r LEFT JOIN tblacademiccalender k ON k.semesterid = r.semesterid
    WHERE r.rollno = rollno GROUP BY r.studentid;
    IF id IS NULL THEN
        SET message = 'Invalid roll number';
        LEAVE main;
    END IF;
    IF startdate IS NULL THEN
        SET message = 'The academic calendar of the semester is not set';
        LEAVE main;
    END IF;
    DROP TEMPORARY TABLE IF EXISTS tmpdaywise;
    CREATE TEMPORARY TABLE tmpdaywise (
        semstartdate DATE, semenddate DATE, studentname VARCHAR(100), course VARCHAR(100), branch VARCHAR(100),
        semester VARCHAR(50), noofperiods SMALLINT, batchid SMALLINT, doa VARCHAR(10), periodno SMALLINT,
        subjecttype CHAR(1), subjectid SMALLINT, isIndisciplinelog BOOLEAN, ChangedOne BOOLEAN, ChangedTwo BOOLEAN);
    INSERT INTO tmpdaywise
    SELECT startdate, enddate, st.studentname, c.coursename, COALESCE(b.branchname, ''), s.semestername,
        (SELECT COALESCE(MAX(h.periodno), 0) FROM tblclassesheld h WHERE h.cid = r.cid AND h.branchid = r.branchid
            AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid),
        r.batchid, NULL, NULL, NULL, NULL, FALSE, FALSE, FALSE
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    INNER JOIN tblcourses c ON c.courseid = r.cid INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    LEFT JOIN tblbranches b ON b.branchid = r.branchid
    WHERE r.studentid = id;
    -- a day's attendance is shown once it is recorded (ChangedOne); no indiscipline log is kept
    INSERT INTO tmpdaywise (batchid, doa, periodno, subjecttype, subjectid, isIndisciplinelog, ChangedOne, ChangedTwo)
    SELECT CASE WHEN h.batch = '' THEN 0 ELSE CAST(h.batch AS UNSIGNED) END, DATE_FORMAT(h.doa, '%d/%m/%Y'), h.periodno,
        COALESCE(sub.subjecttype, 'T'), h.subjectid, FALSE, TRUE, FALSE
    FROM tblrollnumbers r INNER JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid
        AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid
    LEFT JOIN tblsubjects sub ON sub.subjectid = h.subjectid
    WHERE r.studentid = id AND h.doa BETWEEN startdate AND enddate ORDER BY h.doa, h.periodno;
    SELECT * FROM tmpdaywise;
    DROP TEMPORARY TABLE tmpdaywise;
    SELECT DATE_FORMAT(o.doa, '%d/%m/%Y') AS doa, o.holidaytype AS holidayType FROM tblholidays o
    WHERE o.doa BETWEEN startdate AND enddate;
    SELECT DATE_FORMAT(a.doa, '%d/%m/%Y') AS doa, a.periodno FROM tblabsentees a
    WHERE a.studentid = id AND a.doa BETWEEN startdate AND enddate;
    SELECT e.subjectid AS electiveid FROM tblstudentelectives e WHERE e.studentid = id;
END //

-- The students of a class present (P) or absent (A) in a subject's classes on a date (all its periods for 0).
CREATE PROCEDURE co_getclasswiseattendance(IN courseid INT, IN branchid INT, IN semesterid INT, IN subjectid SMALLINT,
    IN doa VARCHAR(50), IN periodno SMALLINT)
BEGIN
    SELECT r.rollno AS RollNo, st.studentname AS StudentName, h.periodno AS Period,
        IF(a.studentid IS NULL, 'P', 'A') AS Attendance
    FROM tblclassesheld h INNER JOIN tblrollnumbers r ON r.cid = h.cid AND r.branchid = h.branchid
        AND r.semesterid = h.semesterid AND r.sectionid = h.sectionid AND (h.batch = '' OR h.batch = r.batchid)
    INNER JOIN tblstudents st ON st.studentid = r.studentid
    LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno
    WHERE h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.subjectid = subjectid
      AND h.doa = STR_TO_DATE(doa, '%Y-%m-%d') AND (periodno = 0 OR h.periodno = periodno)
    ORDER BY h.periodno, r.rollno;
END //

-- The students' classes held and attended in a subject in a month, as last recalculated.
CREATE PROCEDURE co_getsubjectattendance(IN courseid INT, IN branchid INT, IN semesterid INT, IN subjectid SMALLINT,
    IN month INT, IN year INT)
BEGIN
    SELECT r.rollno AS RollNo, st.studentname AS StudentName, m.classesheld AS ClassesHeld, m.classesattended AS ClassesAttended,
        ROUND(m.classesattended * 100 / m.classesheld, 2) AS Percentage
    FROM tblmonthlyattendance m INNER JOIN tblrollnumbers r ON r.studentid = m.studentid
    INNER JOIN tblstudents st ON st.studentid = r.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND m.subjectid = subjectid
      AND m.month = month AND m.year = year
    ORDER BY r.rollno;
END //

-- The students of a course and branch whose attendance in all classes held so far is below a percentage.
CREATE PROCEDURE co_getattendanceshortage(IN courseid INT, IN branchid INT, IN percentage INT)
BEGIN
    SELECT t.RollNo, t.StudentName, t.Semester, t.ClassesHeld, t.ClassesAttended,
        ROUND(t.ClassesAttended * 100 / t.ClassesHeld, 2) AS Percentage
    FROM (SELECT r.rollno AS RollNo, st.studentname AS StudentName, s.semestername AS Semester,
            COUNT(*) AS ClassesHeld, SUM(a.studentid IS NULL) AS ClassesAttended
        FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
        INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
        INNER JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid
            AND h.sectionid = r.sectionid AND (h.batch = '' OR h.batch = r.batchid)
        LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno
        WHERE r.cid = courseid AND r.branchid = branchid
        GROUP BY r.studentid, r.rollno, st.studentname, s.semestername) t
    WHERE t.ClassesAttended * 100 < percentage * t.ClassesHeld
    ORDER BY t.RollNo;
END //

DELIMITER ;
