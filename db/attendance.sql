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
    DECLARE dtfrom DATE DEFAULT STR_TO_DATE(fromdate, '%Y-%m-%d');
    DECLARE dtto DATE DEFAULT STR_TO_DATE(todate, '%Y-%m-%d');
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

DELIMITER ;
