-- First data of the program's database, applied after schema.sql.

-- One user to sign in with: name demo, password demo123.
INSERT INTO "UserMng" ("登录名", "密码", "姓名", "性别", "英文名", "个性签名", "初始化", "单位名称", "单位代码", "职称", "职务", "Email", "密级")
VALUES ('demo', '62CC2D8B4BF2D8728120D052163A77DF', '演示用户', '男', 'Demo', '', '0', '信息中心', '001', '工程师', '系统管理员', 'demo@example.com', '1');

INSERT INTO "UserRole" ("登录名", "角色") VALUES ('demo', '系统管理员');

-- The administrator role grants every function code the user profile knows.
INSERT INTO "RoleRight" ("角色名", "功能编号") VALUES
    ('系统管理员', '980099'),
    ('系统管理员', '2'),
    ('系统管理员', '980096'),
    ('系统管理员', '980098'),
    ('系统管理员', '980097'),
    ('系统管理员', '980092'),
    ('系统管理员', '980072'),
    ('系统管理员', '980074'),
    ('系统管理员', '980062'),
    ('系统管理员', '980048'),
    ('系统管理员', '980064'),
    ('系统管理员', '980055'),
    ('系统管理员', '980044'),
    ('系统管理员', '980058'),
    ('系统管理员', '980057'),
    ('系统管理员', '980066'),
    ('系统管理员', '980076');

-- Lock time (ValidTime) read at start by PersonOptionService.
INSERT INTO "syssettable" ("TypeValue", "TypeName") VALUES ('30', 'ValidTime');

-- The platform (PersonOptionService.AppName) at its running version 17.8.1.1 and the add-in
-- ShareDevelop (the program's add-in file) at the version of its assemblies: nothing to update.
INSERT INTO "tblSoft" ("ID", "soft_name", "soft_version", "soft_filename", "soft_public") VALUES
    (1, 'SharpDevelop.exe', '17.8.1.1', 'SharpDevelop.exe', '0'),
    (2, 'ShareDevelop', '0.0.0.0', 'ShareDevelop.addin', '0');

INSERT INTO "tblSoftVer" ("soft_id", "soft_version", "soft_current") VALUES
    (1, '17.8.1.0', '0'),
    (1, '17.8.1.1', '1'),
    (2, '0.0.0.0', '1');

-- The back office's function (code 980066, 菜单) comes with the add-in ShareDevelop.
INSERT INTO "Mainmenu" ("FunctionSysCode", "function_num", "url", "AddinCommand") VALUES
    ('ralvedex', '980066', 'ShareDevelop', 'DeskState');

-- ============================================================================================
-- Restaurant back office (LibDal). Order and bill times are set relative to the day the database
-- is created (yesterday and today), so the day's records and income show at once.
-- ============================================================================================

INSERT INTO "DeskType" ("id", "desktypename", "ordernum") VALUES
    (1, '大厅', 1),
    (2, '包间', 2),
    (3, '露台', 3);

-- A01 and B01 are in use with open orders, A03 is reserved, the others are free.
INSERT INTO "Desk" ("deskno", "deskname", "desktypeid", "state", "personnumber") VALUES
    ('A01', '大厅1号', 1, 1, 4),
    ('A02', '大厅2号', 1, 9, 0),
    ('A03', '大厅3号', 1, 2, 6),
    ('A04', '大厅4号', 1, 9, 0),
    ('B01', '牡丹厅', 2, 1, 8),
    ('B02', '芙蓉厅', 2, 9, 0),
    ('C01', '露台1号', 3, 9, 0);

INSERT INTO "Users" ("userid", "username") VALUES
    ('0001', '张敏'),
    ('0002', '李华');

INSERT INTO "Device" ("machinename") VALUES
    ('点菜宝01'),
    ('点菜宝02'),
    ('平板03');

INSERT INTO "MakeOption" ("sBh", "sname", "nxh") VALUES
    ('01', '烹饪方式', 1),
    ('0101', '清蒸', 1),
    ('0102', '红烧', 2),
    ('0103', '干煸', 3),
    ('0104', '油炸', 4),
    ('02', '加工要求', 2),
    ('0201', '少油', 1),
    ('0202', '少盐', 2),
    ('0203', '去葱姜', 3);

INSERT INTO "TasteOption" ("sBh", "sname", "nxh") VALUES
    ('01', '辣度', 1),
    ('0101', '不辣', 1),
    ('0102', '微辣', 2),
    ('0103', '中辣', 3),
    ('0104', '特辣', 4),
    ('02', '甜度', 2),
    ('0201', '少糖', 1),
    ('0202', '正常甜', 2);

-- Bills: one yesterday, two today (yf is the total of the orders paid, pay what was charged).
INSERT INTO "PayRecord" ("id", "deskno", "deskname", "userid", "paytime", "pay", "yf") VALUES
    (1, 'A02', '大厅2号', '0001', datetime('now', 'localtime', 'start of day', '-1 day', '+12 hours', '+40 minutes'), 100, 108),
    (2, 'A04', '大厅4号', '0001', datetime('now', 'localtime', 'start of day', '+12 hours', '+15 minutes'), 38, 38),
    (3, 'B02', '芙蓉厅', '0002', datetime('now', 'localtime', 'start of day', '+13 hours', '+30 minutes'), 260, 268);

INSERT INTO "OrderRecord" ("machinename", "deskno", "deskname", "waitername", "personnumber", "ordertime", "menuname", "note", "quantity", "orderkey", "price", "unit", "payid") VALUES
    ('点菜宝01', 'A02', '大厅2号', '王芳', 4, datetime('now', 'localtime', 'start of day', '-1 day', '+11 hours', '+50 minutes'), '宫保鸡丁', '', 1, 'A02-0001', 32, '份', 1),
    ('点菜宝01', 'A02', '大厅2号', '王芳', 4, datetime('now', 'localtime', 'start of day', '-1 day', '+11 hours', '+50 minutes'), '清蒸鲈鱼', 'A0101:清蒸', 1, 'A02-0001', 68, '条', 1),
    ('点菜宝01', 'A02', '大厅2号', '王芳', 4, datetime('now', 'localtime', 'start of day', '-1 day', '+11 hours', '+50 minutes'), '米饭', '', 4, 'A02-0001', 2, '碗', 1),
    ('点菜宝02', 'A04', '大厅4号', '赵强', 2, datetime('now', 'localtime', 'start of day', '+11 hours', '+20 minutes'), '麻婆豆腐', 'B0102:微辣', 1, 'A04-0001', 18, '份', 2),
    ('点菜宝02', 'A04', '大厅4号', '赵强', 2, datetime('now', 'localtime', 'start of day', '+11 hours', '+20 minutes'), '酸辣土豆丝', 'A0201:少油 C:不要香菜', 1, 'A04-0001', 16, '份', 2),
    ('点菜宝02', 'A04', '大厅4号', '赵强', 2, datetime('now', 'localtime', 'start of day', '+11 hours', '+20 minutes'), '米饭', '', 2, 'A04-0001', 2, '碗', 2),
    ('平板03', 'B02', '芙蓉厅', '王芳', 6, datetime('now', 'localtime', 'start of day', '+12 hours', '+5 minutes'), '北京烤鸭', '', 1, 'B02-0001', 128, '只', 3),
    ('平板03', 'B02', '芙蓉厅', '王芳', 6, datetime('now', 'localtime', 'start of day', '+12 hours', '+5 minutes'), '水煮鱼', 'B0103:中辣', 1, 'B02-0001', 58, '份', 3),
    ('平板03', 'B02', '芙蓉厅', '王芳', 6, datetime('now', 'localtime', 'start of day', '+12 hours', '+5 minutes'), '青岛啤酒', '', 6, 'B02-0001', 8, '瓶', 3),
    ('平板03', 'B02', '芙蓉厅', '王芳', 6, datetime('now', 'localtime', 'start of day', '+12 hours', '+5 minutes'), '米饭', '', 6, 'B02-0001', 2, '碗', 3),
    ('平板03', 'B02', '芙蓉厅', '王芳', 6, datetime('now', 'localtime', 'start of day', '+12 hours', '+40 minutes'), '红糖糍粑', '', 1, 'B02-0002', 22, '份', 3),
    ('点菜宝01', 'A01', '大厅1号', '赵强', 4, datetime('now', 'localtime', 'start of day', '+18 hours', '+10 minutes'), '鱼香肉丝', 'B0102:微辣', 1, 'A01-0001', 28, '份', NULL),
    ('点菜宝01', 'A01', '大厅1号', '赵强', 4, datetime('now', 'localtime', 'start of day', '+18 hours', '+10 minutes'), '西红柿炒蛋', '', 1, 'A01-0001', 22, '份', NULL),
    ('点菜宝01', 'A01', '大厅1号', '赵强', 4, datetime('now', 'localtime', 'start of day', '+18 hours', '+10 minutes'), '紫菜蛋花汤', '', 1, 'A01-0001', 15, '份', NULL),
    ('点菜宝01', 'A01', '大厅1号', '赵强', 4, datetime('now', 'localtime', 'start of day', '+18 hours', '+10 minutes'), '米饭', '', 4, 'A01-0001', 2, '碗', NULL),
    ('平板03', 'B01', '牡丹厅', '王芳', 8, datetime('now', 'localtime', 'start of day', '+18 hours', '+30 minutes'), '红烧肉', 'A0202:少盐', 1, 'B01-0001', 48, '份', NULL),
    ('平板03', 'B01', '牡丹厅', '王芳', 8, datetime('now', 'localtime', 'start of day', '+18 hours', '+30 minutes'), '白灼虾', '', 1, 'B01-0001', 78, '份', NULL),
    ('平板03', 'B01', '牡丹厅', '王芳', 8, datetime('now', 'localtime', 'start of day', '+18 hours', '+30 minutes'), '蒜蓉西兰花', '', 1, 'B01-0001', 26, '份', NULL),
    ('点菜宝02', 'B01', '牡丹厅', '赵强', 8, datetime('now', 'localtime', 'start of day', '+19 hours', '+5 minutes'), '青岛啤酒', '', 4, 'B01-0002', 8, '瓶', NULL),
    ('点菜宝02', 'B01', '牡丹厅', '赵强', 8, datetime('now', 'localtime', 'start of day', '+19 hours', '+5 minutes'), '扬州炒饭', 'C:多放葱花', 2, 'B01-0002', 22, '份', NULL);

-- Stored order of menu pages in the package folders.
INSERT INTO "PageSort" ("foldername", "filename", "sortid") VALUES
    ('菜谱', '热菜.cs', 1),
    ('菜谱', '凉菜.cs', 2),
    ('菜谱', '汤羹.cs', 3),
    ('菜谱', '酒水.cs', 4);

-- The signed-in user demo is the cashier of the checkouts done in the back office.
INSERT INTO "Users" ("userid", "username") VALUES ('demo', '演示用户');

INSERT INTO "Printer" ("printername", "address") VALUES
    ('前台收银', 'http://localhost:18098/');

-- The dishes the orders above show.
INSERT INTO "MenuData" ("menuname", "price", "unit") VALUES
    ('宫保鸡丁', 32, '份'),
    ('清蒸鲈鱼', 68, '条'),
    ('米饭', 2, '碗'),
    ('麻婆豆腐', 18, '份'),
    ('酸辣土豆丝', 16, '份'),
    ('北京烤鸭', 128, '只'),
    ('水煮鱼', 58, '份'),
    ('青岛啤酒', 8, '瓶'),
    ('红糖糍粑', 22, '份'),
    ('鱼香肉丝', 28, '份'),
    ('西红柿炒蛋', 22, '份'),
    ('紫菜蛋花汤', 15, '份'),
    ('红烧肉', 48, '份'),
    ('白灼虾', 78, '份'),
    ('蒜蓉西兰花', 26, '份'),
    ('扬州炒饭', 22, '份');
