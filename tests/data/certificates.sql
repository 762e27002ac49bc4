-- Made-up transfer certificates (on attendance.sql).
DELETE FROM tbltcdetails;
INSERT INTO tbltcdetails VALUES (1, '2026-11-01', '2026-11-15', '2026-11-20', NULL), (2, '2026-11-02', '2026-11-15', '2026-11-21', NULL),
    (4, '2026-10-01', '2026-10-10', '2026-10-12', '2026-10-20');
