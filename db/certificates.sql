-- Stored procedures: certificates and transfer certificates. Parameters share the columns' names, so every column is
-- named with its table's alias.
DELIMITER //

-- The transfer certificate of the students whose roll numbers start with the one given, not yet handed over.
CREATE PROCEDURE co_getstudentstcissuedetails(IN rollno VARCHAR(20))
BEGIN
    SELECT r.studentid AS StudentId, r.rollno AS RollNo, st.studentname AS StudentName, DATE_FORMAT(t.tcdate, '%d/%m/%Y') AS TCDate,
        DATE_FORMAT(t.dateofleaving, '%d/%m/%Y') AS DateOfLeaving, DATE_FORMAT(t.appfortcdate, '%d/%m/%Y') AS AppForTCDate
    FROM tbltcdetails t INNER JOIN tblrollnumbers r ON r.studentid = t.studentid INNER JOIN tblstudents st ON st.studentid = r.studentid
    WHERE r.rollno LIKE CONCAT(rollno, '%') AND t.issuedon IS NULL ORDER BY r.rollno;
END //

-- Records the transfer certificates of the roll numbers (separated by commas) handed over today.
CREATE PROCEDURE co_inserttcissuedetails(IN rollnos VARCHAR(4000))
BEGIN
    UPDATE tbltcdetails t INNER JOIN tblrollnumbers r ON r.studentid = t.studentid SET t.issuedon = CURDATE()
    WHERE FIND_IN_SET(r.rollno, REPLACE(rollnos, ' ', '')) > 0 AND t.issuedon IS NULL;
    SELECT CONCAT(ROW_COUNT(), ' transfer certificates issued') AS message;
END //

DELIMITER ;
