-- Stored procedures: a faculty member's class attendance marking. Parameters share the columns' names,
-- so every column is named with its table's alias.
DELIMITER //

-- A class's day as a faculty member marks it: the periods they teach (their time table, or the periods they
-- substitute for when substitute is 1), the students, the absentees already saved, the periods held, the
-- extra classes of their subjects, the lesson plans, the students' electives and their substitute subjects.
CREATE PROCEDURE co_facultyclassday(IN branchid INT, IN semesterid INT, IN section SMALLINT, IN doa VARCHAR(50),
    IN userid INT, IN substitute TINYINT, OUT strMessage VARCHAR(200), OUT strVirtualId VARCHAR(50))
main: BEGIN
    DECLARE dt DATE DEFAULT STR_TO_DATE(NULLIF(doa, ''), '%Y-%m-%d');
    DECLARE courseid INT;
    SET strMessage = '', strVirtualId = '';
    SELECT s.courseid INTO courseid FROM tblsemesters s WHERE s.semesterid = semesterid;
    IF dt IS NULL THEN
        SET strMessage = 'Select a valid date';
        LEAVE main;
    END IF;
    IF courseid IS NULL THEN
        SET strMessage = 'Select the class';
        LEAVE main;
    END IF;
    IF dt > CURDATE() THEN
        SET strMessage = 'Attendance can not be marked for a future date';
        LEAVE main;
    END IF;
    IF EXISTS (SELECT 1 FROM tblholidays o WHERE o.doa = dt AND o.holidaytype = 'F') THEN
        SET strMessage = 'The selected date is a holiday';
        LEAVE main;
    END IF;
    SET strVirtualId = CONCAT(courseid, '_', branchid, '_', semesterid, '_', section);

    IF substitute = 1 THEN
        SELECT a.periodno AS Period, a.subjectid AS SubjectId, sub.subjecttype AS SubjectType, a.batchid AS BatchId, sub.subjectcode AS ShortForm
        FROM tblclassadjustments a INNER JOIN tblsubjects sub ON sub.subjectid = a.subjectid
        WHERE a.substituteid = userid AND a.doa = dt AND a.cid = courseid AND a.branchid = branchid
          AND a.semesterid = semesterid AND a.sectionid = section
        ORDER BY a.periodno;
    ELSE
        SELECT t.periodno AS Period, t.subjectid AS SubjectId, sub.subjecttype AS SubjectType, t.batchid AS BatchId, sub.subjectcode AS ShortForm
        FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid
        WHERE t.employeeid = userid AND t.dayofweek = DAYOFWEEK(dt) AND t.cid = courseid AND t.branchid = branchid
          AND t.semesterid = semesterid AND t.sectionid = section
        ORDER BY t.periodno;
    END IF;

    SELECT r.studentid AS StudentId, st.studentname AS StudentName, r.rollno AS RollNo, r.batchid AS BatchId
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section
    ORDER BY r.rollno;

    SELECT a.periodno AS PeriodNo, a.subjectid AS SubjectId, r.batchid AS BatchId, a.studentid AS StudentId
    FROM tblabsentees a INNER JOIN tblrollnumbers r ON r.studentid = a.studentid
    WHERE a.doa = dt AND r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section;

    SELECT h.periodno AS PeriodNo, h.subjectid AS SubjectId FROM tblclassesheld h
    WHERE h.doa = dt AND h.cid = courseid AND h.branchid = branchid AND h.semesterid = semesterid AND h.sectionid = section;

    SELECT e.subjectid AS SubjectId, e.batchid AS BatchId, e.noofperiods AS NoOfPeriods, sub.subjectcode AS ShortForm
    FROM tblextraclasses e INNER JOIN tblsubjects sub ON sub.subjectid = e.subjectid
    WHERE e.classon = dt AND e.cid = courseid AND e.branchid = branchid AND e.semesterid = semesterid AND e.sectionid = section
      AND e.subjectid IN (SELECT t.subjectid FROM tbltimetable t WHERE t.employeeid = userid);

    SELECT p.subjectid, p.sessionno, p.unit, p.topics FROM tbllessonplan p INNER JOIN tblsubjects sub ON sub.subjectid = p.subjectid
    WHERE p.sectionid = section AND sub.courseid = courseid AND sub.branchid = branchid AND sub.semesterid = semesterid;

    SELECT e.studentid, e.subjectid AS electiveid FROM tblstudentelectives e INNER JOIN tblrollnumbers r ON r.studentid = e.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section;

    SELECT ss.studentid, ss.regulationsubject FROM tblsubstitutesubjects ss INNER JOIN tblrollnumbers r ON r.studentid = ss.studentid
    WHERE r.cid = courseid AND r.branchid = branchid AND r.semesterid = semesterid AND r.sectionid = section;
END //

CREATE PROCEDURE co_showfacultysubjectsonday(IN branchid INT, IN semesterid INT, IN section SMALLINT, IN doa VARCHAR(50),
    IN userid INT, OUT strMessage VARCHAR(200), OUT strVirtualId VARCHAR(50))
BEGIN
    CALL co_facultyclassday(branchid, semesterid, section, doa, userid, 0, strMessage, strVirtualId);
END //

CREATE PROCEDURE co_showfacultysubstitutesubjectsonday(IN branchid INT, IN semesterid INT, IN section SMALLINT, IN doa VARCHAR(50),
    IN userid INT, OUT strMessage VARCHAR(200), OUT strVirtualId VARCHAR(50))
BEGIN
    CALL co_facultyclassday(branchid, semesterid, section, doa, userid, 1, strMessage, strVirtualId);
END //

-- A period marked for the class that tablename names (course_branch_semester_section_AttendancePeriods):
-- recorded as held, with the absentees saved before for it cleared.
CREATE PROCEDURE co_saveattendanceperiod(IN tablename VARCHAR(100), IN doattendance DATE, IN periodno SMALLINT,
    IN subjectid SMALLINT, IN batchid SMALLINT, IN noofperiods SMALLINT)
BEGIN
    DECLARE courseid INT DEFAULT SUBSTRING_INDEX(tablename, '_', 1);
    DECLARE branch INT DEFAULT SUBSTRING_INDEX(SUBSTRING_INDEX(tablename, '_', 2), '_', -1);
    DECLARE semester INT DEFAULT SUBSTRING_INDEX(SUBSTRING_INDEX(tablename, '_', 3), '_', -1);
    DECLARE section SMALLINT DEFAULT SUBSTRING_INDEX(SUBSTRING_INDEX(tablename, '_', 4), '_', -1);
    REPLACE INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, subjectid, batch)
    VALUES (doattendance, courseid, branch, semester, section, periodno, subjectid, IF(batchid = 0, '', batchid));
    DELETE a FROM tblabsentees a INNER JOIN tblrollnumbers r ON r.studentid = a.studentid
    WHERE a.doa = doattendance AND a.periodno = periodno AND r.cid = courseid AND r.branchid = branch
      AND r.semesterid = semester AND r.sectionid = section AND (batchid = 0 OR r.batchid = batchid);
END //

CREATE PROCEDURE co_saveabsentee(IN doattendance DATE, IN periodno SMALLINT, IN subjectid SMALLINT, IN studentid INT, IN userid INT)
BEGIN
    REPLACE INTO tblabsentees (doa, studentid, periodno, subjectid, exportedby) VALUES (doattendance, studentid, periodno, subjectid, userid);
END //

-- A session of the plan covered: a new entry, or an update of the entry serialno.
CREATE PROCEDURE co_saveunitscovered(IN serialno INT, IN employeeid INT, IN subjectid SMALLINT, IN dateofteach DATE,
    IN unit VARCHAR(20), IN noofperiods VARCHAR(5), IN topics VARCHAR(500), IN sectionid SMALLINT, IN remarks VARCHAR(100), IN sessionno TINYINT)
BEGIN
    IF serialno > 0 THEN
        UPDATE tblunitscovered u SET u.unit = unit, u.noofperiods = noofperiods, u.topics = topics, u.remarks = remarks, u.sessionno = sessionno
        WHERE u.serialno = serialno;
    ELSE
        INSERT INTO tblunitscovered (employeeid, subjectid, dateofteach, unit, noofperiods, topics, sectionid, remarks, sessionno)
        VALUES (employeeid, subjectid, dateofteach, unit, noofperiods, topics, sectionid, remarks, sessionno);
    END IF;
END //

-- The entry a faculty member made for a session of a subject's plan on a date (dd/mm/yyyy), to enter remarks on.
CREATE PROCEDURE co_getunitscoveredforremarksentry(IN employeeid INT, IN subjectid SMALLINT, IN sectionid SMALLINT,
    IN dateofteach VARCHAR(10), IN forremarks TINYINT, IN sessionno TINYINT)
BEGIN
    SELECT u.serialno, u.unit, u.topics, u.remarks FROM tblunitscovered u
    WHERE u.employeeid = employeeid AND u.subjectid = subjectid AND u.sectionid = sectionid
      AND u.dateofteach = STR_TO_DATE(dateofteach, '%d/%m/%Y') AND u.sessionno = sessionno;
END //

-- The subjects of a semester a faculty member teaches (by the time table).
CREATE PROCEDURE co_getfacultysubjects(IN userid INT, IN semesterid INT)
BEGIN
    SELECT DISTINCT sub.subjectid, sub.subjectname FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid
    WHERE t.employeeid = userid AND t.semesterid = semesterid ORDER BY sub.subjectname;
END //

-- The periods of a branch's time table.
CREATE PROCEDURE co_getperiods(IN branchid INT)
BEGIN
    SELECT DISTINCT t.periodno FROM tbltimetable t WHERE t.branchid = branchid ORDER BY t.periodno;
END //

-- A day's strength of each class (of a section; all sections for 0): students, absent in a period of the day, present.
CREATE PROCEDURE co_getstrength(IN doa DATE, IN sectionid SMALLINT)
BEGIN
    SELECT c.coursename AS Course, COALESCE(b.branchcode, '') AS Branch, s.semestername AS Semester, r.sectionid AS Section,
        COUNT(*) AS Strength, SUM(EXISTS (SELECT 1 FROM tblabsentees a WHERE a.studentid = r.studentid AND a.doa = doa)) AS Absent,
        COUNT(*) - SUM(EXISTS (SELECT 1 FROM tblabsentees a WHERE a.studentid = r.studentid AND a.doa = doa)) AS Present
    FROM tblrollnumbers r INNER JOIN tblcourses c ON c.courseid = r.cid INNER JOIN tblsemesters s ON s.semesterid = r.semesterid
    LEFT JOIN tblbranches b ON b.branchid = r.branchid
    WHERE (sectionid = 0 OR r.sectionid = sectionid)
    GROUP BY c.coursename, b.branchcode, s.semestername, r.sectionid ORDER BY c.coursename, b.branchcode, s.semestername, r.sectionid;
END //

-- The days of a month on which students of a subject's class and section gave fingerprints: how many, of how many.
CREATE PROCEDURE co_getfingerprintdays(IN year INT, IN month INT, IN sectionid SMALLINT, IN subjectid SMALLINT)
BEGIN
    SELECT DAY(f.punchtime) AS day, COUNT(DISTINCT f.studentid) AS punched,
        (SELECT COUNT(*) FROM tblrollnumbers r2 INNER JOIN tblsubjects sub2 ON sub2.courseid = r2.cid AND sub2.branchid = r2.branchid
            AND sub2.semesterid = r2.semesterid WHERE sub2.subjectid = subjectid AND r2.sectionid = sectionid) AS strength
    FROM tblfingerprints f INNER JOIN tblrollnumbers r ON r.studentid = f.studentid
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid AND YEAR(f.punchtime) = year AND MONTH(f.punchtime) = month
    GROUP BY DAY(f.punchtime) ORDER BY DAY(f.punchtime);
END //

-- Records a subject's period of a day as held for its class and section from the fingerprints: a student with no
-- fingerprint that day is absent.
CREATE PROCEDURE co_syncfingerprintattendance(IN doa DATE, IN sectionid SMALLINT, IN subjectid SMALLINT, IN periodno SMALLINT)
BEGIN
    REPLACE INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, subjectid, batch)
    SELECT doa, sub.courseid, sub.branchid, sub.semesterid, sectionid, periodno, subjectid, '' FROM tblsubjects sub WHERE sub.subjectid = subjectid;
    DELETE a FROM tblabsentees a INNER JOIN tblrollnumbers r ON r.studentid = a.studentid
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid AND a.doa = doa AND a.periodno = periodno;
    INSERT INTO tblabsentees (doa, studentid, periodno, subjectid, exportedby)
    SELECT doa, r.studentid, periodno, subjectid, 'fingerprint' FROM tblrollnumbers r
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid
      AND NOT EXISTS (SELECT 1 FROM tblfingerprints f WHERE f.studentid = r.studentid AND DATE(f.punchtime) = doa);
    SELECT CONCAT('Attendance of ', DATE_FORMAT(doa, '%d/%m/%Y'), ' period ', periodno, ' synced: ', COUNT(*), ' absent') AS message
    FROM tblabsentees a INNER JOIN tblrollnumbers r ON r.studentid = a.studentid
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid AND a.doa = doa AND a.periodno = periodno;
END //

-- The students of a subject's class and section with their attendance (P or A) and remarks in a period of a day,
-- then the periods held for the class that day that its time table does not have (unplanned).
CREATE PROCEDURE co_getperiodattendance(IN doa DATE, IN subjectid SMALLINT, IN sectionid SMALLINT, IN periodno SMALLINT)
BEGIN
    SELECT r.studentid AS StudentAttendanceId, r.studentid AS StudentId, st.studentname AS StudentName, r.rollno AS RegistrationNo,
        IF(a.studentid IS NULL, 'P', 'A') AS AttendanceStatus, COALESCE(k.remarks, '') AS Remarks
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = doa AND a.periodno = periodno
    LEFT JOIN tblattendanceremarks k ON k.studentid = r.studentid AND k.doa = doa AND k.periodno = periodno
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid ORDER BY r.rollno;
    SELECT h.periodno, h.subjectid, CONCAT('Period ', h.periodno, ' - ', COALESCE(hs.subjectcode, 'Periods')) AS period
    FROM tblclassesheld h INNER JOIN tblsubjects sub ON sub.courseid = h.cid AND sub.branchid = h.branchid AND sub.semesterid = h.semesterid
    LEFT JOIN tblsubjects hs ON hs.subjectid = h.subjectid
    WHERE sub.subjectid = subjectid AND h.sectionid = sectionid AND h.doa = doa
      AND NOT EXISTS (SELECT 1 FROM tbltimetable t WHERE t.cid = h.cid AND t.branchid = h.branchid AND t.semesterid = h.semesterid
          AND t.sectionid = h.sectionid AND t.dayofweek = DAYOFWEEK(doa) AND t.periodno = h.periodno)
    ORDER BY h.periodno;
END //

-- A student's attendance (P or A) and remarks in a period of a day, the period recorded as held for the subject.
CREATE PROCEDURE co_saveperiodattendance(IN doa DATE, IN periodno SMALLINT, IN subjectid SMALLINT, IN sectionid SMALLINT,
    IN studentid INT, IN status CHAR(1), IN remarks VARCHAR(200))
BEGIN
    INSERT IGNORE INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, subjectid, batch)
    SELECT doa, sub.courseid, sub.branchid, sub.semesterid, sectionid, periodno, subjectid, '' FROM tblsubjects sub WHERE sub.subjectid = subjectid;
    IF status = 'A' THEN
        REPLACE INTO tblabsentees (doa, studentid, periodno, subjectid) VALUES (doa, studentid, periodno, subjectid);
    ELSE
        DELETE a FROM tblabsentees a WHERE a.doa = doa AND a.studentid = studentid AND a.periodno = periodno;
    END IF;
    IF remarks = '' THEN
        DELETE k FROM tblattendanceremarks k WHERE k.doa = doa AND k.studentid = studentid AND k.periodno = periodno;
    ELSE
        REPLACE INTO tblattendanceremarks (doa, studentid, periodno, remarks) VALUES (doa, studentid, periodno, remarks);
    END IF;
END //

-- The students of a subject's class and section with the classes of the subject held and attended in a month.
CREATE PROCEDURE co_getsubjectmonthattendance(IN subjectid SMALLINT, IN sectionid SMALLINT, IN month INT, IN year INT)
BEGIN
    SELECT r.rollno AS RollNo, st.studentname AS StudentName, COUNT(h.periodno) AS ClassesHeld,
        COUNT(h.periodno) - COUNT(a.studentid) AS ClassesAttended,
        ROUND((COUNT(h.periodno) - COUNT(a.studentid)) * 100 / COUNT(h.periodno), 2) AS Percentage
    FROM tblrollnumbers r INNER JOIN tblstudents st ON st.studentid = r.studentid
    INNER JOIN tblsubjects sub ON sub.courseid = r.cid AND sub.branchid = r.branchid AND sub.semesterid = r.semesterid
    LEFT JOIN tblclassesheld h ON h.cid = r.cid AND h.branchid = r.branchid AND h.semesterid = r.semesterid AND h.sectionid = r.sectionid
        AND h.subjectid = sub.subjectid AND MONTH(h.doa) = month AND YEAR(h.doa) = year AND (h.batch = '' OR h.batch = r.batchid)
    LEFT JOIN tblabsentees a ON a.studentid = r.studentid AND a.doa = h.doa AND a.periodno = h.periodno
    WHERE sub.subjectid = subjectid AND r.sectionid = sectionid
    GROUP BY r.studentid, r.rollno, st.studentname ORDER BY r.rollno;
END //

DELIMITER ;
