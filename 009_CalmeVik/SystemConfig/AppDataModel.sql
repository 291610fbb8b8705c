-- SystemConfig/AppDataModel.DB (SQLite), built from this file by scripts/assemble.sh:
-- the edition types and the editions that 003 holds (DBUtility.PhoneInterface.<Edition>), listed by Frm_AddZT and Frm_ChageVersion.
CREATE TABLE EditionType (Num TEXT, Sort TEXT, UserCode TEXT, FullName TEXT, Deleted INTEGER DEFAULT 0, Say TEXT DEFAULT '', COMMENT TEXT DEFAULT '');
CREATE TABLE EditionList (Num TEXT, Sort TEXT, Name TEXT, TypeNum TEXT, Edition TEXT, FullName TEXT, DBVer TEXT DEFAULT '', Deleted INTEGER DEFAULT 0, Say TEXT DEFAULT '', xu INTEGER, COMMENT TEXT DEFAULT '', hide INTEGER DEFAULT 0);
INSERT INTO EditionType (Num, Sort, UserCode, FullName) VALUES ('2', '2', 'FZ', '服装版');
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('1', '2', 'FZNetII66', '2', 'FZNetII66', 'FZNetII66', 1);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('2', '2', 'FZNetII90', '2', 'FZNetII90', 'FZNetII90', 2);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('3', '2', 'FZNetII92', '2', 'FZNetII92', 'FZNetII92', 3);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('4', '2', 'FZNetII93', '2', 'FZNetII93', 'FZNetII93', 4);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('5', '2', 'FZNetII95', '2', 'FZNetII95', 'FZNetII95', 5);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('6', '2', 'FZNetII96', '2', 'FZNetII96', 'FZNetII96', 6);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('7', '2', 'FZNetII97', '2', 'FZNetII97', 'FZNetII97', 7);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('8', '2', 'FZNetII98', '2', 'FZNetII98', 'FZNetII98', 8);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('9', '2', 'FZNetII995', '2', 'FZNetII995', 'FZNetII995', 9);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('10', '2', 'FZSIIV30', '2', 'FZSIIV30', 'FZSIIV30', 10);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('11', '2', 'FZSIIV80', '2', 'FZSIIV80', 'FZSIIV80', 11);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('12', '2', 'FZSIIV85', '2', 'FZSIIV85', 'FZSIIV85', 12);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('13', '2', 'FZSIIV87', '2', 'FZSIIV87', 'FZSIIV87', 13);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('14', '2', 'FZSIIV88', '2', 'FZSIIV88', 'FZSIIV88', 14);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('15', '2', 'FZSIIV89', '2', 'FZSIIV89', 'FZSIIV89', 15);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('16', '2', 'FZPJ55', '2', 'FZPJ55', 'FZPJ55', 16);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('17', '2', 'FZPJ58', '2', 'FZPJ58', 'FZPJ58', 17);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('18', '2', 'FZPJ59', '2', 'FZPJ59', 'FZPJ59', 18);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('19', '2', 'FZBANV30', '2', 'FZBANV30', 'FZBANV30', 19);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('20', '2', 'FZBANV55', '2', 'FZBANV55', 'FZBANV55', 20);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('21', '2', 'FZBANV58', '2', 'FZBANV58', 'FZBANV58', 21);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('22', '2', 'FZBANV90', '2', 'FZBANV90', 'FZBANV90', 22);
INSERT INTO EditionList (Num, Sort, Name, TypeNum, Edition, FullName, xu) VALUES ('23', '2', 'FZMYDPV1_0', '2', 'FZMYDPV1_0', 'FZMYDPV1_0', 23);
