-- A small sample fascicle, made by hand, for the PRV_* schema (Velberel.TrainTable.Data/sql):
-- fascicle 1 "Milano - Venezia" (version 1, graphic version 1) with two boards, 1 (Milano - Verona) and
-- 2 (Verona - Venezia), each in both directions, a few trains with their times, notes in Italian and German,
-- symbols, editorial pages and commercial services.
-- Load it after the schema: Velberel.TrainTable.Data/sql/setup.sh sample

-- Texts that the code keeps as BLOBs are UTF-16 (little endian) bytes.
CREATE FUNCTION pg_temp.utf16(t TEXT) RETURNS BYTEA LANGUAGE sql AS $$
    SELECT COALESCE(string_agg(set_byte(set_byte('\x0000'::BYTEA, 0, ascii(c) % 256), 1, ascii(c) / 256), ''::BYTEA ORDER BY i),
                    ''::BYTEA)
      FROM regexp_split_to_table(t, '') WITH ORDINALITY AS s(c, i);
$$;

INSERT INTO PRV_FASCICLETYPE (IDFASCICLETYPE, DESCRIPTION) VALUES (1, 'Regionale');

INSERT INTO PRV_FASCICLE (IDFASCICLE, VERSION, NAME, STARTDATE, ENDDATE, IDFASCICLETYPE, LASTCHANGEDUSER, LASTCHANGEDDATE)
VALUES (1, 1, 'Milano - Venezia', DATE '2024-12-15', DATE '2025-06-14', 1, 'sample', DATE '2024-11-01');
INSERT INTO PRV_FASCICLEEXT (IDFASCICLE, VERSION, GRAPHIC_VERSION, PUUID)
VALUES (1, 1, 1, '\x00000000000000000000000000000001');
INSERT INTO PRV_RENDERER (IDFASCICLE, VERSION, GRAPHIC_VERSION, LIBRARY) VALUES (1, 1, 1, 'FascicleRenderer.dll');

INSERT INTO PRV_LOCALITY (IDLOCALITY, NAME, ODNAME, TRAFFIC) VALUES
    (1, 'Milano Centrale', 'MILANO C.', '0'),
    (2, 'Brescia', 'BRESCIA', '0'),
    (3, 'Verona Porta Nuova', 'VERONA P.N.', '0'),
    (4, 'Vicenza', 'VICENZA', '0'),
    (5, 'Padova', 'PADOVA', '0'),
    (6, 'Venezia Santa Lucia', 'VENEZIA S.L.', '0');

INSERT INTO PRV_SYMBOL (SYMBOL, FONTCLASS, DESCRIPTION, RTFDESCRIPTION) VALUES
    ('R', 'infotra1', 'Regionale Veloce', NULL),
    ('F', 'infotra1', 'Frecciarossa', NULL),
    ('E', 'infotra1', 'EuroCity', NULL),
    ('b', 'infotra2', 'Servizio bar', NULL),
    ('x', 'infotra2', 'Trasporto bici', NULL),
    ('c', 'infotra2', 'Coincidenza con autobus', NULL),
    ('s', 'infotra2', 'Ferma solo per salire', pg_temp.utf16('{\rtf1\ansi Ferma solo per salire\par}')),
    ('>', 'infotra2', 'Carrozza bar', NULL),
    ('I', 'infotra2', 'Carrozza ristorante', NULL),
    ('j', 'infotra2', 'Accessibile alle persone con disabilità', NULL);

INSERT INTO PRV_TABLE (IDTABLE, IDFASCICLE, VERSION, TABLENAME, TABLENUMBER, INCREMENTAL, IDDIRECTION, NOTEPOSITION, PUUID) VALUES
    (1, 1, 1, 'Milano - Brescia - Verona', '1', 1, 1, 'Bottom', '\x00000000000000000000000000000101'),
    (2, 1, 1, 'Verona - Brescia - Milano', '1', 1, 2, 'Bottom', '\x00000000000000000000000000000102'),
    (3, 1, 1, 'Verona - Vicenza - Padova - Venezia', '2', 2, 1, 'Bottom', '\x00000000000000000000000000000103'),
    (4, 1, 1, 'Venezia - Padova - Vicenza - Verona', '2', 2, 2, 'Bottom', '\x00000000000000000000000000000104');

INSERT INTO PRV_TABLELOCALITY (IDTABLELOCALITY, IDTABLE, IDLOCALITY, IDTABLELOCALITYTYPE, INCREMENTAL, ISFIRST, KM) VALUES
    (11, 1, 1, 1, 1, '1', '0'), (12, 1, 2, 1, 2, '0', '83'), (13, 1, 3, 1, 3, '0', '148'),
    (21, 2, 3, 1, 1, '1', '0'), (22, 2, 2, 1, 2, '0', '65'), (23, 2, 1, 1, 3, '0', '148'),
    (31, 3, 3, 1, 1, '1', '0'), (32, 3, 4, 1, 2, '0', '51'), (33, 3, 5, 1, 3, '0', '81'), (34, 3, 6, 1, 4, '0', '114'),
    (41, 4, 6, 1, 1, '1', '0'), (42, 4, 5, 1, 2, '0', '33'), (43, 4, 4, 1, 3, '0', '63'), (44, 4, 3, 1, 4, '0', '114');
INSERT INTO PRV_TABLELOCALITYSYMBOL (IDTABLELOCALITY, SYMBOL, FONTCLASS, INCREMENTAL) VALUES (13, 'c', 'infotra2', 1);

INSERT INTO PRV_TRAIN (IDTRAIN, TYPEDESCR, COMPANY) VALUES
    (1, 'Regionale Veloce', 'Trenitalia'), (2, 'Frecciarossa', 'Trenitalia'), (3, 'EuroCity', 'DB-ÖBB');

-- PERIODICITY: the symbol of the days a train runs (none: every day), beside its first and last time.
INSERT INTO PRV_TRAINTABLE (IDTRAINTABLE, IDTABLE, IDTRAIN, TRAINNUMBER, TRAINNAME, SYMBOL, FONTCLASS, PERIODICITY, ORIGIN,
                            DESTINATION, PUUID) VALUES
    (101, 1, 1, '2085', NULL, 'R', 'infotra1', '§', 'Milano Centrale', 'Verona Porta Nuova', '\x00000000000000000000000000001101'),
    (102, 1, 2, '9701', 'Frecciarossa', 'F', 'infotra1', NULL, 'Milano Centrale', 'Venezia Santa Lucia',
     '\x00000000000000000000000000001102'),
    (103, 1, 3, '37', 'Brenner', 'E', 'infotra1', NULL, 'Milano Centrale', 'Verona Porta Nuova',
     '\x00000000000000000000000000001103'),
    (201, 2, 1, '2090', NULL, 'R', 'infotra1', '§', 'Verona Porta Nuova', 'Milano Centrale', '\x00000000000000000000000000001201'),
    (202, 2, 2, '9712', 'Frecciarossa', 'F', 'infotra1', NULL, 'Venezia Santa Lucia', 'Milano Centrale',
     '\x00000000000000000000000000001202'),
    (301, 3, 1, '2210', NULL, 'R', 'infotra1', NULL, 'Verona Porta Nuova', 'Venezia Santa Lucia',
     '\x00000000000000000000000000001301'),
    (302, 3, 2, '9701', 'Frecciarossa', 'F', 'infotra1', NULL, 'Milano Centrale', 'Venezia Santa Lucia',
     '\x00000000000000000000000000001302'),
    (401, 4, 1, '2215', NULL, 'R', 'infotra1', NULL, 'Venezia Santa Lucia', 'Verona Porta Nuova',
     '\x00000000000000000000000000001401'),
    (402, 4, 2, '9712', 'Frecciarossa', 'F', 'infotra1', NULL, 'Venezia Santa Lucia', 'Milano Centrale',
     '\x00000000000000000000000000001402');
INSERT INTO PRV_TRAINSYMBOL (IDTRAINTABLE, SYMBOL, FONTCLASS, INCREMENTAL) VALUES
    (101, 'x', 'infotra2', 1), (101, '>', 'infotra2', 2), (101, 'I', 'infotra2', 3), (101, 'j', 'infotra2', 4),
    (102, 'b', 'infotra2', 1), (103, 'b', 'infotra2', 1), (202, 'b', 'infotra2', 1),
    (302, 'b', 'infotra2', 1), (402, 'b', 'infotra2', 1);

-- One time for each train at each locality of its table: 'HH.MM', '|' passes without stopping.
INSERT INTO PRV_TRAINTIME (IDTRAINTIME, IDTABLELOCALITY, IDTRAINTABLE, TIMEVALUE, STOPSYMBOL, STOPFONTCLASS) VALUES
    (1011, 11, 101, '06.05', NULL, NULL), (1012, 12, 101, '07.02', 's', 'infotra2'), (1013, 13, 101, '07.45', NULL, NULL),
    (1021, 11, 102, '08.00', NULL, NULL), (1022, 12, 102, '|', NULL, NULL), (1023, 13, 102, '09.12', NULL, NULL),
    (1031, 11, 103, '09.25', NULL, NULL), (1032, 12, 103, '10.14', NULL, NULL), (1033, 13, 103, '10.55', NULL, NULL),
    (2011, 21, 201, '17.15', NULL, NULL), (2012, 22, 201, '18.00', NULL, NULL), (2013, 23, 201, '18.55', NULL, NULL),
    (2021, 21, 202, '19.48', NULL, NULL), (2022, 22, 202, '|', NULL, NULL), (2023, 23, 202, '21.00', NULL, NULL),
    (3011, 31, 301, '07.50', NULL, NULL), (3012, 32, 301, '08.22', NULL, NULL), (3013, 33, 301, '08.40', NULL, NULL),
    (3014, 34, 301, '09.10', NULL, NULL),
    (3021, 31, 302, '09.15', NULL, NULL), (3022, 32, 302, '|', NULL, NULL), (3023, 33, 302, '09.58', NULL, NULL),
    (3024, 34, 302, '10.25', NULL, NULL),
    (4011, 41, 401, '16.50', NULL, NULL), (4012, 42, 401, '17.18', NULL, NULL), (4013, 43, 401, '17.38', NULL, NULL),
    (4014, 44, 401, '18.10', NULL, NULL),
    (4021, 41, 402, '18.35', NULL, NULL), (4022, 42, 402, '19.02', NULL, NULL), (4023, 43, 402, '|', NULL, NULL),
    (4024, 44, 402, '19.45', NULL, NULL);

-- A note has one text, in its culture (the language its words are hyphenated in): the EuroCity's note is German.
INSERT INTO PRV_NOTE (IDNOTE, SYMBOL, FONTCLASS) VALUES (1, '1', 'infotra1'), (2, '*', 'infotra1'), (3, '3', 'infotra1'),
    (4, '4', 'infotra1');
INSERT INTO PRV_NOTETEXT (IDNOTE, CULTURE, TEXTNOTE) VALUES
    (1, 'it-IT', 'Non circola la domenica'), (2, 'it-IT', 'Prenotazione obbligatoria'), (3, 'it-IT', 'Ferma solo per salire'),
    (4, 'de-DE', 'Kurswagen nach München Hbf');
INSERT INTO PRV_NOTETABLE (IDTABLE, IDNOTE, INCREMENTAL) VALUES (1, 2, 1);
INSERT INTO PRV_NOTETRAIN (IDTRAINTABLE, IDNOTE, INCREMENTAL) VALUES (101, 1, 1), (103, 4, 1), (201, 1, 1);
INSERT INTO PRV_NOTETIME (IDTRAINTIME, IDNOTE, INCREMENTAL) VALUES (1012, 3, 1);

-- Graphic parameters: of the fascicle (its graphic version), of board 1 and of the introduction page.
INSERT INTO PRV_PARAMETERS (PUUID, GRAPHIC_VERSION, PARAM, PARAMVALUE) VALUES
    ('\x00000000000000000000000000000001', 1, 'PDFTABLENAMEFORMAT', 'Q%TNUM%%TDIR%'),
    ('\x00000000000000000000000000000001', 1, 'FirstPageNumber', '3'),
    ('\x00000000000000000000000000000101', 1, 'TitleFontColor', 'DarkBlue'),
    ('\x00000000000000000000000000000101', 1, 'TableUserCode', 'MI-VR'),
    ('\x00000000000000000000000000000201', 1, 'TitleColor', 'DarkRed');

INSERT INTO PRV_TABLEGROUP (IDTABLEGROUP, IDFASCICLE, VERSION, GRAPHIC_VERSION, INCREMENTAL, GROUPNAME, TABLESORTEXPRESSION)
VALUES (1, 1, 1, 1, 1, 'Linea Milano - Venezia', 'Number');
INSERT INTO PRV_TABLEGROUPDETAIL (IDTABLEGROUP, IDTABLE, INCREMENTAL) VALUES (1, 1, 1), (1, 2, 2), (1, 3, 3), (1, 4, 4);

INSERT INTO PRV_SYMBOLSECTION (IDSECTION, DESCRIPTION, INCREMENTAL, IDFASCICLETYPE) VALUES
    (1, 'Categorie dei treni', 1, NULL), (2, 'Servizi', 2, NULL);
INSERT INTO PRV_SYMBOLSECTIONFASC (IDFASCICLE, VERSION, GRAPHIC_VERSION, SYMBOL, FONTCLASS, SYMBOLINCREMENTAL, IDSECTION, EXTRA) VALUES
    (1, 1, 1, 'R', 'infotra1', 1, 1, '0'), (1, 1, 1, 'F', 'infotra1', 2, 1, '0'), (1, 1, 1, 'E', 'infotra1', 3, 1, '0'),
    (1, 1, 1, 'b', 'infotra2', 1, 2, '0'), (1, 1, 1, 'x', 'infotra2', 2, 2, '0'), (1, 1, 1, 'c', 'infotra2', 3, 2, '0'),
    (1, 1, 1, 's', 'infotra2', 4, 2, '0'), (1, 1, 1, '>', 'infotra2', 5, 2, '0'), (1, 1, 1, 'I', 'infotra2', 6, 2, '0'),
    (1, 1, 1, 'j', 'infotra2', 7, 2, '0');
INSERT INTO PRV_FASCICLELOCSYM (IDFASCICLE, VERSION, GRAPHIC_VERSION, SYMBOL, FONTCLASS) VALUES (1, 1, 1, 'c', 'infotra2');

INSERT INTO PRV_TEMPLATE (IDTEMPLATE, NAME, DESCRIPTION, HEIGHT, WIDTH, ORIENTATION, TYPEOPTION, GRIDSPACE, TBLSPACE)
VALUES (1, 'Standard', 'Pagina orizzontale 195 x 143', 143, 195, 'Horizontal', 'N', 0, 0);
INSERT INTO PRV_FASCICLETEMPLATE (IDFASCICLE, VERSION, GRAPHIC_VERSION, IDTEMPLATE) VALUES (1, 1, 1, 1);

INSERT INTO PRV_CLUBEURO (IDCLUB, LOCALITY, DESCRIPTION) VALUES
    (1, 'Milano Centrale', 'Sala FrecciaClub, binario 21'), (2, 'Venezia Santa Lucia', 'Sala FrecciaClub, atrio');
INSERT INTO PRV_CLUBEUROFASC (IDFASCICLE, VERSION, GRAPHIC_VERSION, IDCLUB) VALUES (1, 1, 1, 1), (1, 1, 1, 2);

-- Editorial pages.
INSERT INTO PRV_PAGEINFO (IDFASCICLE, VERSION, GRAPHIC_VERSION, PAGE, PAGE_TITLE, PAGE_TEXT, PAGE_TEXT2, TABLENUMBER_TITLE,
                          PRINTORDER, PUUID) VALUES
    (1, 1, 1, 'INTRODUCTION', 'Introduzione', pg_temp.utf16('{\rtf1\ansi Benvenuti a bordo.\par}'), NULL, NULL, NULL,
     '\x00000000000000000000000000000201'),
    (1, 1, 1, 'SYMBOLS', 'Legenda dei simboli', NULL, NULL, NULL, NULL, '\x00000000000000000000000000000202'),
    (1, 1, 1, 'FINALSUMMARY', 'Riepilogo', pg_temp.utf16('{\rtf1\ansi Orari validi dal 15 dicembre.\par}'),
     pg_temp.utf16('{\rtf1\ansi Gli orari possono variare.\par}'), NULL, NULL, '\x00000000000000000000000000000203'),
    (1, 1, 1, 'INFOTRAVEL', 'Informazioni di viaggio', pg_temp.utf16('{\rtf1\ansi Biglietti in stazione e online.\par}'),
     NULL, NULL, NULL, '\x00000000000000000000000000000204'),
    (1, 1, 1, 'STRIKESERVICES', 'Servizi garantiti in caso di sciopero',
     pg_temp.utf16('{\rtf1\ansi Sono garantiti i treni indicati.\par}'), NULL, NULL, NULL, '\x00000000000000000000000000000205'),
    (1, 1, 1, 'INFOSERVICES', 'Servizi a bordo', pg_temp.utf16('{\rtf1\ansi Bar e trasporto bici.\par}'), NULL, NULL, NULL,
     '\x00000000000000000000000000000206'),
    (1, 1, 1, 'FASCICLEINDEX', 'Indice delle località', NULL, NULL, NULL, NULL, '\x00000000000000000000000000000207'),
    (1, 1, 1, 'TABLESINDEX', 'Indice dei quadri', NULL, NULL, 'Quadro', 'Number', '\x00000000000000000000000000000208'),
    (1, 1, 1, 'CLUBES', 'FrecciaClub', NULL, NULL, NULL, NULL, '\x00000000000000000000000000000209');
INSERT INTO PRV_CONSULTTABLE (IDFASCICLE, VERSION, GRAPHIC_VERSION, PAGE_TITLE, TEXT_KMORIGIN, TEXT_LOCALITY, TEXT_HEADERTRAIN,
                              TEXT_TABLENUMBER, TEXT_OCCHIELLO, TEXT_DESTINATION, TEXT_NOTE, PUUID)
VALUES (1, 1, 1, 'Come si consulta un quadro', pg_temp.utf16('Km dalla stazione di origine'), pg_temp.utf16('Località'),
        pg_temp.utf16('Numero e categoria del treno'), pg_temp.utf16('Numero del quadro'), pg_temp.utf16('Linea'),
        pg_temp.utf16('Destinazione del treno'), pg_temp.utf16('Note'), '\x00000000000000000000000000000210');
-- The drawing of the sample board on the how-to-consult page: a serialized 005 drawing with its PDF snapshot, as
-- base64 text, as the designer example saves it (examples/Designer/README.md).
INSERT INTO PRV_PARAMETERS (PUUID, GRAPHIC_VERSION, PARAM, PARAMBLOB) VALUES ('\x00000000000000000000000000000210', 1, 'TableSample', pg_temp.utf16(
    'AAEAAAD/////AQAAAAAAAAAMAgAAAE9WZWxiZXJlbC5EZXNpZ25lci5EcmF3ZXIsIFZlcnNpb249MC4wLjAuMCwgQ3VsdHVyZT1uZXV0cmFsLCBQdW'
    'JsaWNLZXlUb2tlbj1udWxsBQEAAAAmRHJhdy5TZXJpYWxpemF0aW9uLlNlcmlhbGl6YXRpb25PYmplY3QFAAAADF9ncmFwaGljTGlzdApfdGFibGVJ'
    'bmZvDl9zZXJpYWxpemVkUGRmDF9zY3JlZW5JbWFnZQtfcHJpbnRJbWFnZQMEBwQEowFTeXN0ZW0uQ29sbGVjdGlvbnMuR2VuZXJpYy5MaXN0YDFbW0'
    'RyYXcuU2VyaWFsaXphdGlvbi5HcmFwaGljU2VyaWFsaXphdGlvbk9iamVjdCwgVmVsYmVyZWwuRGVzaWduZXIuRHJhd2VyLCBWZXJzaW9uPTAuMC4w'
    'LjAsIEN1bHR1cmU9bmV1dHJhbCwgUHVibGljS2V5VG9rZW49bnVsbF1dK0RyYXcuU2VyaWFsaXphdGlvbi5UYWJsZVNlcmlhbGl6YXRpb25PYmplY3'
    'QCAAAAAitEcmF3LlNlcmlhbGl6YXRpb24uSW1hZ2VTZXJpYWxpemF0aW9uT2JqZWN0AgAAACtEcmF3LlNlcmlhbGl6YXRpb24uSW1hZ2VTZXJpYWxp'
    'emF0aW9uT2JqZWN0AgAAAAIAAAAJAwAAAAkEAAAACQUAAAAJBgAAAAkHAAAABAMAAACjAVN5c3RlbS5Db2xsZWN0aW9ucy5HZW5lcmljLkxpc3RgMV'
    'tbRHJhdy5TZXJpYWxpemF0aW9uLkdyYXBoaWNTZXJpYWxpemF0aW9uT2JqZWN0LCBWZWxiZXJlbC5EZXNpZ25lci5EcmF3ZXIsIFZlcnNpb249MC4w'
    'LjAuMCwgQ3VsdHVyZT1uZXV0cmFsLCBQdWJsaWNLZXlUb2tlbj1udWxsXV0DAAAABl9pdGVtcwVfc2l6ZQhfdmVyc2lvbgQAAC9EcmF3LlNlcmlhbG'
    'l6YXRpb24uR3JhcGhpY1NlcmlhbGl6YXRpb25PYmplY3RbXQIAAAAICAkIAAAABAAAAAQAAAAFBAAAACtEcmF3LlNlcmlhbGl6YXRpb24uVGFibGVT'
    'ZXJpYWxpemF0aW9uT2JqZWN0AQAAAAhfaWRUYWJsZQAFAgAAAAExDwUAAAD1AwAAAiVQREYtMS40CiXT9MzhCjEgMCBvYmoKPDwKL0NyZWF0aW9uRG'
    'F0ZShEOjIwMjYxMjE4MTMzODUyKzAwJzAwJykKL0F1dGhvcihFdmRhdmVsIHNwYSkKL0NyZWF0b3IoRXZkYXZlbCBzcGEpCi9Qcm9kdWNlcihQREZz'
    'aGFycCBFdmRhdmVsIFNwYSkKPj4KZW5kb2JqCjIgMCBvYmoKPDwKL1R5cGUvQ2F0YWxvZwovUGFnZXMgMyAwIFIKPj4KZW5kb2JqCjMgMCBvYmoKPD'
    'wKL1R5cGUvUGFnZXMKL0NvdW50IDEKL0tpZHNbNCAwIFJdCj4+CmVuZG9iago0IDAgb2JqCjw8Ci9UeXBlL1BhZ2UKL01lZGlhQm94WzAgMCA0OTAu'
    'Mzk0IDMxMS44MTFdCi9QYXJlbnQgMyAwIFIKL0NvbnRlbnRzIDUgMCBSCi9SZXNvdXJjZXMKPDwKL1Byb2NTZXQgWy9QREYvVGV4dC9JbWFnZUIvSW'
    '1hZ2VDL0ltYWdlSV0KL0V4dEdTdGF0ZQo8PAovR1MwIDYgMCBSCj4+Cj4+Ci9Hcm91cAo8PAovQ1MvRGV2aWNlUkdCCi9TL1RyYW5zcGFyZW5jeQo+'
    'Pgo+PgplbmRvYmoKNSAwIG9iago8PAovTGVuZ3RoIDEzNAovRmlsdGVyL0ZsYXRlRGVjb2RlCj4+CnN0cmVhbQp4nFWMTQrCQAyF9znFO0HMZP4yJx'
    'DcSZfiSqVQ7KK68PqmwpRKSCDf+3gLKVtMJeUK8fn/bjMWEtaS8SHByXeiy1Vwp8NxEIxv0sZBksIPV7GIeUNWOFjNeNJAwTir2F7raK9l1haqW8I1'
    'tuJWbFzWdENd6/2IiVf+qwt4PTw/+3wBvgIrbgplbmRzdHJlYW0KZW5kb2JqCjYgMCBvYmoKPDwKL1R5cGUvRXh0R1N0YXRlCi9DQSAxCj4+CmVuZG'
    '9iagp4cmVmCjAgNwowMDAwMDAwMDAwIDY1NTM1IGYgCjAwMDAwMDAwMTUgMDAwMDAgbiAKMDAwMDAwMDE1MCAwMDAwMCBuIAowMDAwMDAwMTk4IDAw'
    'MDAwIG4gCjAwMDAwMDAyNTMgMDAwMDAgbiAKMDAwMDAwMDQ3NiAwMDAwMCBuIAowMDAwMDAwNjgxIDAwMDAwIG4gCnRyYWlsZXIKPDwKL0lEWzwyNE'
    'M5QTVCODU5MzI5MDQwQkIyODk2RjA1REU4RjVGNT48MjRDOUE1Qjg1OTMyOTA0MEJCMjg5NkYwNURFOEY1RjU+XQovSW5mbyAxIDAgUgovUm9vdCAy'
    'IDAgUgovU2l6ZSA3Cj4+CnN0YXJ0eHJlZgo3MjQKJSVFT0YKDAkAAABRU3lzdGVtLkRyYXdpbmcsIFZlcnNpb249NC4wLjAuMCwgQ3VsdHVyZT1uZX'
    'V0cmFsLCBQdWJsaWNLZXlUb2tlbj1iMDNmNWY3ZjExZDUwYTNhBQYAAAArRHJhdy5TZXJpYWxpemF0aW9uLkltYWdlU2VyaWFsaXphdGlvbk9iamVj'
    'dAEAAAAGX2ltYWdlBBRTeXN0ZW0uRHJhd2luZy5JbWFnZQkAAAACAAAACgEHAAAABgAAAAoHCAAAAAABAAAABAAAAAQtRHJhdy5TZXJpYWxpemF0aW'
    '9uLkdyYXBoaWNTZXJpYWxpemF0aW9uT2JqZWN0AgAAAAkKAAAACQsAAAAJDAAAAAkNAAAABQoAAAAtRHJhdy5TZXJpYWxpemF0aW9uLkdyYXBoaWNT'
    'ZXJpYWxpemF0aW9uT2JqZWN0DgAAAAxfZ3JhcGhpY1R5cGUDX3gxA194MgNfeTEDX3kyB19ib3JkZXIKX2RpcmVjdGlvbghfcnRmVGV4dAVfcmVjdA'
    'pfYmFja0NvbG9yBl9pbWFnZQlfc3Blc3NvcmUKX2x1bmdoZXp6YQdfbG9ja2VkBAAAAAAEBAEEBAQAAAAkRHJhdy5TZXJpYWxpemF0aW9uLkdyYXBo'
    'aWNPYmplY3RUeXBlAgAAAAsLCwskVmVsYmVyZWwuRGVzaWduLkRyYXdlci5EcmF3ZXJzLkJvcmRvAgAAAChWZWxiZXJlbC5EZXNpZ24uRHJhd2VyLk'
    'RyYXdlcnMuRGlyZXppb25lAgAAABlTeXN0ZW0uRHJhd2luZy5SZWN0YW5nbGVGCQAAABRTeXN0ZW0uRHJhd2luZy5Db2xvcgkAAAAUU3lzdGVtLkRy'
    'YXdpbmcuSW1hZ2UJAAAACAsBAgAAAAXy////JERyYXcuU2VyaWFsaXphdGlvbi5HcmFwaGljT2JqZWN0VHlwZQEAAAAHdmFsdWVfXwAIAgAAAAAAAA'
    'AAANxCAADcQgAAoEEAALRCBfH///8kVmVsYmVyZWwuRGVzaWduLkRyYXdlci5EcmF3ZXJzLkJvcmRvAQAAAAd2YWx1ZV9fAAgCAAAAAQAAAAXw////'
    'KFZlbGJlcmVsLkRlc2lnbi5EcmF3ZXIuRHJhd2Vycy5EaXJlemlvbmUBAAAAB3ZhbHVlX18ACAIAAAAAAAAABhEAAAAABe7///8ZU3lzdGVtLkRyYX'
    'dpbmcuUmVjdGFuZ2xlRgQAAAABeAF5BXdpZHRoBmhlaWdodAAAAAALCwsLCQAAAAAAAAAAAAAAAAAAAAAAAAAF7f///xRTeXN0ZW0uRHJhd2luZy5D'
    'b2xvcgQAAAAEbmFtZQV2YWx1ZQprbm93bkNvbG9yBXN0YXRlAQAAAAkHBwkAAAAKAAAAAAAAAAAAAAAACgEAAAAAAAAAAAELAAAACgAAAAHs////8v'
    '///wAAAAAAAIxCAACMQgAAoEEAALRCAev////x////AQAAAAHq////8P///wAAAAAJEQAAAAHp////7v///wAAAAAAAAAAAAAAAAAAAAAB6P///+3/'
    '//8KAAAAAAAAAAAAAAAACgEAAAAAAAAAAAEMAAAACgAAAAHn////8v///wAAAAAAAKBBAAAWQwAADEIAAAxCAeb////x////AQAAAAHl////8P///w'
    'AAAAAJEQAAAAHk////7v///wAAAAAAAAAAAAAAAAAAAAAB4////+3///8KAAAAAAAAAAAAAAAACgEAAAAAAAAAAAENAAAACgAAAAHi////8v///wMA'
    'AAAAAAAAAAAAAAAAAAAAAAAAAeH////x////AQAAAAHg////8P///wAAAAAJEQAAAAHf////7v///wAAoEEAAKBBAAACQwAAjEIB3v///+3///8KAA'
    'AAAAAAAAAAAAAACgEAAAAAAAAAAAs='));
INSERT INTO PRV_BUYTICKET (IDFASCICLE, VERSION, GRAPHIC_VERSION, PAGE_TITLE, TEXT_TICKET1)
VALUES (1, 1, 1, 'Dove acquistare il biglietto', pg_temp.utf16('{\rtf1\ansi Biglietterie e self service.\par}'));
INSERT INTO PRV_BUYTICKETROW (IDFASCICLE, VERSION, GRAPHIC_VERSION, INCREMENTAL, RTFDESCRIPTION)
VALUES (1, 1, 1, 1, pg_temp.utf16('{\rtf1\ansi Biglietteria di stazione\par}')),
       (1, 1, 1, 2, pg_temp.utf16('{\rtf1\ansi App mobile del vettore\par}'));
INSERT INTO PRV_USERPAGE (IDUSERPAGE, IDFASCICLE, VERSION, GRAPHIC_VERSION, NAME, TITLE, TEXT)
VALUES (1, 1, 1, 1, 'Avvisi', 'Avvisi ai viaggiatori', pg_temp.utf16('{\rtf1\ansi Lavori sulla linea in agosto.\par}'));

-- Commercial services.
INSERT INTO PRV_RP_PAGEINFO (IDFASCICLE, VERSION, GRAPHIC_VERSION, RPTYPE, RPGROUP, PAGE_TITLE, PAGE_TEXT)
VALUES (1, 1, 1, 1, 0, 'Treni con cuccette', pg_temp.utf16('{\rtf1\ansi Cuccette e vagoni letto.\par}')),
-- RPTYPE 2 cars carried, 3 guaranteed trains, 5 links, 6 regional trains, 7 time changes; RPGROUP 0 all, 5 the group
-- in which FascicleRenderer's own calls look for the pages whose rows are not grouped
       (1, 1, 1, 2, 5, 'Auto al seguito', pg_temp.utf16('{\rtf1\ansi Auto e moto al seguito del viaggiatore.\par}')),
       (1, 1, 1, 3, 0, 'Treni garantiti', pg_temp.utf16('{\rtf1\ansi Treni garantiti nei giorni feriali e festivi.\par}')),
       (1, 1, 1, 5, 0, 'Collegamenti', pg_temp.utf16('{\rtf1\ansi Collegamenti diretti.\par}')),
       (1, 1, 1, 6, 5, 'Treni regionali', pg_temp.utf16('{\rtf1\ansi Treni regionali per regione e linea.\par}')),
       (1, 1, 1, 7, 5, 'Variazioni di orario', pg_temp.utf16('{\rtf1\ansi Treni con orario variato.\par}'));
INSERT INTO PRV_RP_COUCHETTE (IDFASCICLE, VERSION, ORIGIN, DESTINATION, TRAINNUMBER, LASTSTATION, SYMBOL, FONTCLASS, SERCIVE, TYPE)
VALUES (1, 1, 'Milano Centrale', 'Napoli Centrale', '1901', 'Napoli Centrale', 'R', 'infotra1', 'Cuccette 4 posti', 'N'),
       (1, 1, 'Venezia Santa Lucia', 'München Hbf', '40237', 'München Hbf', 'E', 'infotra1', 'Vagone letto', 'I');
-- SYMBOL_RESERVATION: the reservation's symbol, or ';' and a text after the train's symbol.
INSERT INTO PRV_RP_INFOTRAIN (IDFASCICLE, VERSION, INCREMENTAL, OD, TRAINNUMBER, TRAINNAME, SYMBOL, FONTCLASS, SYMBOL_RESERVATION,
                              FONTCLASS_RESERVATION, PATH, SERVICES, DESCRIPTION, DIRECTSERVICE)
VALUES (1, 1, 1, 'Milano - Venezia', '9701', 'Frecciarossa', 'F', 'infotra1', 'P', 'infotra2', 'Milano - Verona - Venezia', 'b',
        'Servizio bar', '1'),
       (1, 1, 2, 'Milano - Verona', '2085', NULL, 'R', 'infotra1', ';senza prenotazione', 'Arial', 'Milano - Brescia - Verona',
        'x', 'Trasporto bici', '0');
INSERT INTO PRV_RP_BRINGONCARS (IDFASCICLE, VERSION, ORIGIN, DESTINATION, ROUTE, ROUTETYPE, TYPE)
VALUES (1, 1, 'Milano Centrale', 'Bari Centrale', 1, 'Auto al seguito', 'N'),
       (1, 1, 'Verona Porta Nuova', 'Düsseldorf Hbf', 2, '<->', 'I');
INSERT INTO PRV_RP_LINKS (IDFASCICLE, VERSION, ROUTE, TRAINNUMBER, ORIGIN, DESTINATION, ORIGINTIME, DESTINATIONTIME, SERVICES,
                          PERIODICITY, TERMINAL, DIRECTION, TYPE)
VALUES (1, 1, 1, '9701', 'Milano Centrale', 'Venezia S. Lucia', '08.00', '10.25', 'b', 'Giornaliero', 'Venezia', 'A', 'N'),
       (1, 1, 1, '9712', 'Venezia S. Lucia', 'Milano Centrale', '18.35', '21.00', 'b', 'Sabato', 'Milano', 'R', 'N');
INSERT INTO PRV_RP_GUARANTEED (IDFASCICLE, VERSION, OD, TRAINNUMBER, SYMBOL, FONTCLASS, ORIGIN, DESTINATION, ORIGINTIME,
                               DESTINATIONTIME, GTYPE)
VALUES (1, 1, 'Milano - Verona', '2085', 'R', 'infotra1', 'Milano Centrale', 'Verona Porta Nuova', '06.05', '07.45', 'W'),
       (1, 1, 'Verona - Venezia', '2210', 'R', 'infotra1', 'Verona Porta Nuova', 'Venezia Santa Lucia', '07.50', '09.10', 'H');
INSERT INTO PRV_RP_REGIONALTRN (IDFASCICLE, VERSION, TRAINNUMBER, REGION, LINE, ORIGIN, DESTINATION, ORIGINTIME, NOTE)
VALUES (1, 1, '2210', 'Veneto', 'Verona - Venezia', 'Verona Porta Nuova', 'Venezia Santa Lucia', '07.50', NULL),
       (1, 1, '2215', 'Veneto', 'Verona - Venezia', 'Venezia Santa Lucia', 'Verona Porta Nuova', '16.50', 'Ferma a Padova e Vicenza');
INSERT INTO PRV_RP_TIMECHANGE (IDFASCICLE, VERSION, OD, TRAINNUMBER, SYMBOL, FONTCLASS, ORIGIN, DESTINATION, ORIGINTIME,
                               DESTINATIONTIME, DAYS, TIMEVARIATION)
VALUES (1, 1, 'Milano - Verona', '2085', 'R', 'infotra1', 'Milano Centrale', 'Verona Porta Nuova', '06.05', '07.45',
        'Dal 1 al 30 giugno', 'Parte alle 06.15'),
       (1, 1, 'Verona - Venezia', '2210', 'R', 'infotra1', 'Verona Porta Nuova', 'Venezia Santa Lucia', '07.50', '09.10',
        'Dal 1 al 15 luglio', 'Parte alle 07.40');

-- New rows take their ids from PRV_ID_SEQ: past the ids of this sample.
SELECT setval('PRV_ID_SEQ', (SELECT MAX(IDTRAINTIME) FROM PRV_TRAINTIME)::BIGINT);
