-- Made-up additional work, conferences and research papers (on attendance.sql, classattendance.sql and lessonplans.sql).
DELETE FROM tbladditionalwork; DELETE FROM tblfacultyconferences; DELETE FROM tblresearchpapers;
INSERT INTO tbladditionalwork VALUES (1, 'Class teacher, I Year CSE', '2026-07-01', NULL);
INSERT INTO tblfacultyconferences (serialno, employeeid, theme, fromdate, todate, organizedby, organization, venueid, venuename, title, conferencetype)
    VALUES (1, 1, 'Applied Analysis', '2026-09-10', '2026-09-12', 2, 'IIT Madras', 1, 'Chennai', 'Fixed points', 'N'),
    (2, 1, 'Number Theory', '2025-01-05', '2025-01-06', 1, 'CAP College', 1, 'Hyderabad', 'Primes', 'I');
INSERT INTO tblresearchpapers (serialno, employeeid, papertitle, journal, indexfactor, doi, publicationdate, url, volume, typeofpaper)
    VALUES (1, 1, 'On fixed points', 'Journal of Analysis', '1.2', '2026-05-01', '2026-04-01', 'http://example.org/1', 'Vol 3', 'I'),
    (2, 2, 'Optics of thin films', 'Physics Letters', '2.0', '2025-02-20', '2025-03-01', 'http://example.org/2', 'Vol 7', 'N');
