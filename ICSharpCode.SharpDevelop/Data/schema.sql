-- Schema of the program's database. Applied once, when the database file does not exist yet.

-- Users: sign-in name, password (upper-case MD5 hex of the UTF-8 password) and the profile.
CREATE TABLE "UserMng" (
    "UserMng_ID"  INTEGER PRIMARY KEY AUTOINCREMENT,
    "登录名"      TEXT NOT NULL UNIQUE,
    "密码"        TEXT NOT NULL,
    "姓名"        TEXT,
    "性别"        TEXT,
    "出生年月"    TEXT,
    "毕业院校"    TEXT,
    "生肖"        TEXT,
    "个人说明"    TEXT,
    "个性签名"    TEXT,
    "联系电话"    TEXT,
    "英文名"      TEXT,
    "留言"        TEXT,
    "Session_ID"  TEXT,
    "初始化"      TEXT,
    "单位名称"    TEXT,
    "单位代码"    TEXT,
    "职称"        TEXT,
    "职务"        TEXT,
    "Email"       TEXT,
    "IM_IP"       TEXT,
    "IMLogonTime" TEXT,
    "mac"         TEXT,
    "涉密等级"    TEXT,
    "专业"        TEXT,
    "密级"        TEXT
);

-- Roles a user holds.
CREATE TABLE "UserRole" (
    "ID"     INTEGER PRIMARY KEY AUTOINCREMENT,
    "登录名" TEXT NOT NULL,
    "角色"   TEXT NOT NULL
);

-- Function codes a role grants.
CREATE TABLE "RoleRight" (
    "ID"       INTEGER PRIMARY KEY AUTOINCREMENT,
    "角色名"   TEXT NOT NULL,
    "功能编号" TEXT NOT NULL
);

-- System settings, one row per setting; the value is the first column, where the program reads it.
CREATE TABLE "syssettable" (
    "TypeValue" TEXT,
    "TypeName"  TEXT NOT NULL UNIQUE
);

-- System log, written by the data service's WriteLog.
CREATE TABLE "SysLog" (
    "ID"       INTEGER PRIMARY KEY AUTOINCREMENT,
    "登录名"   TEXT,
    "姓名"     TEXT,
    "操作类型" TEXT,
    "IP地址"   TEXT,
    "模块"     TEXT,
    "操作结果" TEXT,
    "窗体"     TEXT,
    "窗体标题" TEXT,
    "操作时间" TEXT
);

-- Programs and add-ins the server knows (CheckVersionService): name, current version, file and
-- whether every user gets it (soft_public 1) or only users whose rights name it in Mainmenu.
CREATE TABLE "tblSoft" (
    "ID"            INTEGER PRIMARY KEY AUTOINCREMENT,
    "soft_name"     TEXT NOT NULL,
    "soft_version"  TEXT,
    "soft_filename" TEXT,
    "soft_public"   TEXT NOT NULL DEFAULT '0'
);

-- Released versions of each program; soft_current 1 marks the one to run, 0 an older one.
CREATE TABLE "tblSoftVer" (
    "ID"           INTEGER PRIMARY KEY AUTOINCREMENT,
    "soft_id"      INTEGER NOT NULL,
    "soft_version" TEXT NOT NULL,
    "soft_current" TEXT NOT NULL DEFAULT '0'
);

-- Functions of the main menu: the function code a user's rights must hold, the add-in (url)
-- that brings the function and its command.
CREATE TABLE "Mainmenu" (
    "ID"              INTEGER PRIMARY KEY AUTOINCREMENT,
    "FunctionSysCode" TEXT,
    "function_num"    TEXT,
    "url"             TEXT,
    "AddinCommand"    TEXT
);

-- ============================================================================================
-- Restaurant back office (LibDal): zones, desks, cashiers, ordering devices, order lines, bills,
-- cooking options, tastes and the stored page order. Times are text "yyyy-MM-dd HH:mm:ss";
-- amounts and quantities are DOUBLE, which the provider reads back as double.
-- ============================================================================================

-- Zones (分区): name and sort number.
CREATE TABLE "DeskType" (
    "id"           INTEGER PRIMARY KEY AUTOINCREMENT,
    "desktypename" TEXT NOT NULL,
    "ordernum"     INTEGER NOT NULL DEFAULT 0
);

-- Desks (餐台): number (the key orders and bills refer to), name, zone, state and guest count.
-- State: 1 in use, 2 reserved, 9 free with no guests; any other value is also free.
CREATE TABLE "Desk" (
    "id"           INTEGER PRIMARY KEY AUTOINCREMENT,
    "deskno"       TEXT NOT NULL UNIQUE,
    "deskname"     TEXT NOT NULL,
    "desktypeid"   INTEGER,
    "state"        INTEGER NOT NULL DEFAULT 9,
    "personnumber" INTEGER NOT NULL DEFAULT 0
);

-- Cashiers (用户) who check desks out.
CREATE TABLE "Users" (
    "userid"   TEXT PRIMARY KEY,
    "username" TEXT NOT NULL
);

-- Ordering devices (设备) the orders come from.
CREATE TABLE "Device" (
    "id"          INTEGER PRIMARY KEY AUTOINCREMENT,
    "machinename" TEXT NOT NULL UNIQUE
);

-- Order lines (点单记录): the lines of one order share its key; payid is the bill that paid them,
-- empty while the order is open. The note holds option codes "A<code>:<name>", taste codes
-- "B<code>:<name>" and free text "C:<text>".
CREATE TABLE "OrderRecord" (
    "id"           INTEGER PRIMARY KEY AUTOINCREMENT,
    "machinename"  TEXT,
    "deskno"       TEXT NOT NULL,
    "deskname"     TEXT,
    "waitername"   TEXT,
    "personnumber" INTEGER NOT NULL DEFAULT 0,
    "ordertime"    TEXT NOT NULL,
    "menuname"     TEXT NOT NULL,
    "note"         TEXT NOT NULL DEFAULT '',
    "quantity"     DOUBLE NOT NULL DEFAULT 1,
    "orderkey"     TEXT NOT NULL,
    "price"        DOUBLE NOT NULL DEFAULT 0,
    "unit"         TEXT,
    "payid"        INTEGER
);

-- Bills (结帐): desk, cashier, time, amount charged (pay) and amount due (yf).
CREATE TABLE "PayRecord" (
    "id"       INTEGER PRIMARY KEY AUTOINCREMENT,
    "deskno"   TEXT,
    "deskname" TEXT,
    "userid"   TEXT,
    "paytime"  TEXT NOT NULL,
    "pay"      DOUBLE NOT NULL DEFAULT 0,
    "yf"       DOUBLE NOT NULL DEFAULT 0
);

-- Cooking options (做法) and tastes (口味): code of two characters per level, name, sort number.
CREATE TABLE "MakeOption" (
    "sBh"   TEXT PRIMARY KEY,
    "sname" TEXT NOT NULL,
    "nxh"   INTEGER NOT NULL DEFAULT 0
);

CREATE TABLE "TasteOption" (
    "sBh"   TEXT PRIMARY KEY,
    "sname" TEXT NOT NULL,
    "nxh"   INTEGER NOT NULL DEFAULT 0
);

-- Stored order of the pages of a package, per folder and page file.
CREATE TABLE "PageSort" (
    "id"         INTEGER PRIMARY KEY AUTOINCREMENT,
    "foldername" TEXT NOT NULL,
    "filename"   TEXT NOT NULL,
    "sortid"     INTEGER NOT NULL
);

-- Printers (打印机设置): name and address of each receipt or kitchen printer.
CREATE TABLE "Printer" (
    "id"          INTEGER PRIMARY KEY AUTOINCREMENT,
    "printername" TEXT NOT NULL,
    "address"     TEXT NOT NULL DEFAULT ''
);

-- Dishes (菜单设计): the name, price and unit that orders show.
CREATE TABLE "MenuData" (
    "id"       INTEGER PRIMARY KEY AUTOINCREMENT,
    "menuname" TEXT NOT NULL UNIQUE,
    "price"    DOUBLE NOT NULL DEFAULT 0,
    "unit"     TEXT
);
