-- Stored procedures: leave requests and the class work adjusted for them. Parameters share the columns' names,
-- so every column is named with its table's alias.
DELIMITER //

CREATE PROCEDURE co_showdepartments()
BEGIN
    SELECT d.departmentid AS DepartmentId, d.departmentname AS DepartmentName FROM tbldepartments d ORDER BY d.departmentname;
END //

-- A department's staff (all departments for 0 or less).
CREATE PROCEDURE co_showdeptstaff(IN deptid INT)
BEGIN
    SELECT e.employeeid AS EID, e.employeename AS EmployeeName FROM tblemployees e
    WHERE deptid <= 0 OR e.departmentid = deptid ORDER BY e.employeename;
END //

-- A faculty member's periods on a date (dd/mm/yyyy) by the time table, with the substitute proposed for each and its approvals.
CREATE PROCEDURE co_getclasses(IN empid INT, IN doa VARCHAR(20))
BEGIN
    DECLARE dt DATE DEFAULT STR_TO_DATE(NULLIF(doa, ''), '%d/%m/%Y');
    SELECT t.periodno AS Period, c.coursename AS Course, s.semestername AS Semester, CHAR(64 + t.sectionid USING utf8mb4) AS Section,
        t.subjectid AS SubjectId, sub.subjectname AS Subject, COALESCE(e.departmentid, '') AS DepartmentId, COALESCE(a.substituteid, '') AS EID,
        COALESCE(a.approvalbyfaculty, '') AS ApprovalByFaculty, COALESCE(a.approvalbyhod, '') AS ApprovalByHOD,
        COALESCE(a.approvalbyprincipal, '') AS ApprovalByPrincipal
    FROM tbltimetable t INNER JOIN tblsubjects sub ON sub.subjectid = t.subjectid INNER JOIN tblcourses c ON c.courseid = t.cid
    INNER JOIN tblsemesters s ON s.semesterid = t.semesterid
    LEFT JOIN tblclassadjustments a ON a.employeeid = t.employeeid AND a.doa = dt AND a.periodno = t.periodno
    LEFT JOIN tblemployees e ON e.employeeid = a.substituteid
    WHERE t.employeeid = empid AND t.dayofweek = DAYOFWEEK(dt) ORDER BY t.periodno;
END //

-- A period a faculty member asks a substitute to take on a date (dd/mm/yyyy), for the section (a letter) of their
-- class in that period; under the leave request of theirs that covers the date, if any.
CREATE PROCEDURE co_savesubstituterequest(IN empid INT, IN substituteid INT, IN periodno SMALLINT, IN subjectid SMALLINT, IN doa VARCHAR(20), IN section VARCHAR(2))
BEGIN
    DECLARE dt DATE DEFAULT STR_TO_DATE(NULLIF(doa, ''), '%d/%m/%Y');
    DELETE a FROM tblclassadjustments a WHERE a.employeeid = empid AND a.doa = dt AND a.periodno = periodno;
    INSERT INTO tblclassadjustments (slno, doa, cid, branchid, semesterid, sectionid, periodno, subjectid, batchid, substituteid, employeeid)
    SELECT COALESCE((SELECT MAX(l.slno) FROM tblleaverequests l WHERE l.employeeid = empid AND dt BETWEEN l.fromdate AND l.todate), 0),
        dt, t.cid, t.branchid, t.semesterid, t.sectionid, periodno, subjectid, t.batchid, substituteid, empid
    FROM tbltimetable t WHERE t.employeeid = empid AND t.dayofweek = DAYOFWEEK(dt) AND t.periodno = periodno
      AND t.sectionid = ASCII(section) - 64 LIMIT 1;
END //

-- The user's level (Faculty, HOD or Principal, by designation) and department; then the leave requests in a date range
-- (dd/mm/yyyy) that the level sees: a faculty member their own, an HOD their department's, a principal any (filtered
-- by department, staff and status 1 pending, 2 approved, 3 declined, 4 cancelled; 0 or less for all).
CREATE PROCEDURE co_showstaffleaves(IN userid INT, IN fdate VARCHAR(20), IN tdate VARCHAR(20), IN deptid INT, IN staffid INT, IN statusid INT)
BEGIN
    DECLARE levelname VARCHAR(20);
    DECLARE department INT;
    SELECT CASE e.designation WHEN 'HOD' THEN 'HOD' WHEN 'Principal' THEN 'Principal' ELSE 'Faculty' END, e.departmentid
    INTO levelname, department FROM tblemployees e WHERE e.employeeid = userid;
    SELECT COALESCE(levelname, 'Faculty') AS LevelName, COALESCE(department, 0) AS DepartmentId;
    SELECT l.slno AS Slno, t.leavetype AS LeaveType, e.employeename AS EmployeeName, d.departmentname AS DepartmentName,
        DATE_FORMAT(l.fromdate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(l.todate, '%d/%m/%Y') AS ToDate, l.noofdays AS NoofDays,
        CASE WHEN NOT EXISTS (SELECT 1 FROM tblclassadjustments a WHERE a.slno = l.slno) THEN ''
             WHEN EXISTS (SELECT 1 FROM tblclassadjustments a WHERE a.slno = l.slno AND COALESCE(a.approvalbyfaculty, '') <> 'Yes') THEN 'Pending'
             ELSE 'Accepted' END AS SubstitutesStatus,
        (SELECT COUNT(*) FROM tblclassadjustments a WHERE a.slno = l.slno) AS substitutecount,
        CASE l.status WHEN 'A' THEN 'Approved' WHEN 'D' THEN 'Declined' WHEN 'C' THEN 'Cancelled' ELSE 'Pending' END AS Status
    FROM tblleaverequests l INNER JOIN tblleavetypes t ON t.leavetypeid = l.leavetypeid INNER JOIN tblemployees e ON e.employeeid = l.employeeid
    INNER JOIN tbldepartments d ON d.departmentid = e.departmentid
    WHERE l.fromdate <= STR_TO_DATE(tdate, '%d/%m/%Y') AND l.todate >= STR_TO_DATE(fdate, '%d/%m/%Y')
      AND (COALESCE(levelname, 'Faculty') <> 'Faculty' OR l.employeeid = userid)
      AND (COALESCE(levelname, 'Faculty') <> 'HOD' OR e.departmentid = department)
      AND (deptid <= 0 OR e.departmentid = deptid) AND (staffid <= 0 OR l.employeeid = staffid)
      AND (statusid <= 0 OR l.status = ELT(statusid, 'P', 'A', 'D', 'C'))
    ORDER BY l.fromdate;
END //

-- A leave request's employee and dates, then the class work adjusted for it.
CREATE PROCEDURE co_showclassadjustments(IN slno INT)
BEGIN
    SELECT e.employeename AS EmployeeName, DATE_FORMAT(l.fromdate, '%d/%m/%Y') AS FromDate, DATE_FORMAT(l.todate, '%d/%m/%Y') AS ToDate
    FROM tblleaverequests l INNER JOIN tblemployees e ON e.employeeid = l.employeeid WHERE l.slno = slno;
    SELECT DATE_FORMAT(a.doa, '%d/%m/%Y') AS Date, c.coursename AS Course, COALESCE(b.branchcode, '0') AS Branch, s.semestername AS Semester,
        a.sectionid AS Section, a.periodno AS Period, sub.subjectname AS Subject, f.employeename AS Faculty, d.departmentname AS Department,
        IF(a.approvalbyfaculty = 'Yes', 'Accepted', 'Pending') AS Status
    FROM tblclassadjustments a INNER JOIN tblcourses c ON c.courseid = a.cid INNER JOIN tblsemesters s ON s.semesterid = a.semesterid
    LEFT JOIN tblbranches b ON b.branchid = a.branchid INNER JOIN tblsubjects sub ON sub.subjectid = a.subjectid
    INNER JOIN tblemployees f ON f.employeeid = a.substituteid INNER JOIN tbldepartments d ON d.departmentid = f.departmentid
    WHERE a.slno = slno ORDER BY a.doa, a.periodno;
END //

DELIMITER ;
