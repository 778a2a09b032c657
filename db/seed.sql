INSERT INTO groups VALUES ('G01', 'Mumbai Branch'), ('G02', 'Pune Branch');

INSERT INTO clients VALUES
    ('G01', 'C001', false, 'Asha Mehta', 'ABCPM1234K', '12 Marine Drive, Mumbai', 'asha.mehta@example.com', 'IN300095', '10234567', 'UCC0001'),
    ('G01', 'W001', true, 'Ravi Kumar', 'BXKPK5678L', '4 MG Road, Mumbai', NULL, 'IN300214', '20876543', NULL),
    ('G02', 'C002', false, 'Meera Iyer', 'CQRPI9012M', '7 FC Road, Pune', NULL, 'IN301549', '30456789', 'UCC0002');

INSERT INTO offers VALUES
    ('SUNPOWER', 1, 'Sun Power Limited', 10, 'NSE'), ('GREENRAIL', 1, 'Green Rail Limited', 5, 'BSE'),
    ('COALOFS', 3, 'Coal Corporation OFS', 10, 'NSE'), ('STEELOFS', 3, 'Steel Corporation OFS', 10, 'BSE');

INSERT INTO applications VALUES
    (1001, 'G01', 'C001', 'SUNPOWER', 'Retail Individual', 'Cut-off', 'ASBA', 'State Bank of India', 'Mumbai', 'Fort', '30012345678', NULL, NULL),
    (1002, 'G01', 'W001', 'SUNPOWER', 'Retail Individual', 'Limit', 'Cheque', NULL, NULL, NULL, NULL, '458812', NULL),
    (1003, 'G02', 'C002', 'GREENRAIL', 'Non Institutional', 'Limit', 'Payment Gateway', NULL, NULL, NULL, NULL, NULL, 'PG2608040017'),
    (2001, 'G01', 'C001', 'COALOFS', 'Retail Individual', 'Limit', 'ASBA', 'HDFC Bank', 'Mumbai', 'Andheri', '50100223344', NULL, NULL),
    (2002, 'G01', 'C001', 'COALOFS', 'Retail Individual', 'Limit', 'Payment Gateway', NULL, NULL, NULL, NULL, NULL, 'PG2608110003');

INSERT INTO revisions VALUES
    (1001, 0, '2026-08-03', 22300), (1001, 1, '2026-08-04', 27210), (1002, 0, '2026-08-03', 14400),
    (1003, 0, '2026-08-04', 33000), (2001, 0, '2026-08-11', 9700), (2002, 0, '2026-08-11', 4950);

INSERT INTO bids VALUES
    (1001, 0, 'B1', 100, 150, NULL), (1001, 0, 'B2', 50, 146, NULL),
    (1001, 1, 'B1', 120, 150, NULL), (1001, 1, 'B2', 60, 153.50, NULL),
    (1002, 0, 'B1', 60, 148, NULL), (1002, 0, 'B2', 40, 138, 'E104'),
    (1003, 0, 'B1', 500, 42, NULL), (1003, 0, 'B2', 300, 40, NULL),
    (2001, 0, 'B1', 20, 245, NULL), (2001, 0, 'B2', 20, 240, NULL),
    (2002, 0, 'B1', 10, 247.50, NULL), (2002, 0, 'B2', 10, 247.50, 'E211');
