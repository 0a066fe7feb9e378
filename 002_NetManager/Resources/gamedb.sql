-- Static game data that SQLiteDataManager.LoadConfig loads into an in-memory SQLite database.

CREATE TABLE soldier (Id, BaseId, Prefix, Name, Star, MaxLv, MaxStar, Atk, HP, Crit, CritHurt, Dodge, ModelId, Food, CD, FoodStep, ProExp, SkillId, Item1Id, Num1, Item2Id, Num2, Item3Id, Num3, Item4Id, Num4, Item5Id, Num5, StarGold, Diamond, Show, Set1, Set1Star, Set2, Set2Star, Set3, Set3Star, Set4, Set4Star, Family);
INSERT INTO soldier VALUES
(500101, 5001, '', '刀盾兵', 1, 10, 3, 30.0, 220.0, 0.05, 1.5, 0.02, 5001, 2, 3.0, 1, 50, 0, 2001, 2, -1, 0, -1, 0, -1, 0, -1, 0, 1000, 10, 1, 1, 1, 0, 0, 0, 0, 0, 0, '1'),
(500102, 5001, '', '刀盾兵', 2, 20, 3, 45.0, 330.0, 0.05, 1.5, 0.02, 5001, 2, 3.0, 1, 100, 0, 2001, 4, 2002, 1, -1, 0, -1, 0, -1, 0, 2000, 20, 1, 1, 1, 0, 0, 0, 0, 0, 0, '1'),
(500103, 5001, '', '刀盾兵', 3, 20, 3, 60.0, 440.0, 0.05, 1.5, 0.02, 5001, 2, 3.0, 1, 150, 0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, 3000, 30, 1, 1, 1, 0, 0, 0, 0, 0, 0, '1'),
(500201, 5002, '', '弓箭手', 1, 10, 2, 36.0, 150.0, 0.05, 1.5, 0.02, 5002, 2, 3.0, 1, 50, 0, 2001, 2, -1, 0, -1, 0, -1, 0, -1, 0, 1000, 10, 1, 2, 1, 0, 0, 0, 0, 0, 0, '1'),
(500202, 5002, '', '弓箭手', 2, 15, 2, 54.0, 225.0, 0.05, 1.5, 0.02, 5002, 2, 3.0, 1, 100, 0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, 2000, 20, 1, 2, 1, 0, 0, 0, 0, 0, 0, '1'),
(501101, 5011, '', '骑兵', 1, 10, 1, 45.0, 260.0, 0.05, 1.5, 0.02, 5011, 3, 3.0, 1, 50, 0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, 1000, 10, 1, 3, 1, 0, 0, 0, 0, 0, 0, '1'),
(501501, 5015, '', '长枪兵', 1, 10, 1, 40.0, 240.0, 0.05, 1.5, 0.02, 5015, 3, 3.0, 1, 50, 0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, 1000, 10, 1, 0, 1, 0, 0, 0, 0, 0, 0, '-1'),
(501801, 5018, '', '投石车', 1, 10, 1, 60.0, 180.0, 0.05, 1.5, 0.02, 5018, 4, 3.0, 1, 50, 0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, 1000, 10, 1, 0, 1, 0, 0, 0, 0, 0, 0, '2'),
(502201, 5022, '', '谋士', 1, 10, 1, 50.0, 160.0, 0.05, 1.5, 0.02, 5022, 4, 3.0, 1, 50, 0, -1, 0, -1, 0, -1, 0, -1, 0, -1, 0, 1000, 10, 1, 0, 1, 0, 0, 0, 0, 0, 0, '2');

CREATE TABLE soldiermodel (Id, Skl, Name, AtlasName, Grade, Type, Sort, AtkS, WS, AtkD, Volume, Attack1, Attack2, Attack3, SkillId, Desc, CopiesId);
INSERT INTO soldiermodel VALUES
(5001, 'Soldier_5001', '刀盾兵', 'SoldierHead', 3, 1, 1, 1.0, 30.0, 80, 1, 1, 0, 0, 0, '刀盾兵，忠勇可靠的刀盾兵。', 1),
(5002, 'Soldier_5002', '弓箭手', 'SoldierHead', 2, 2, 2, 1.0, 30.0, 300, 1, 2, 0, 0, 0, '弓箭手，忠勇可靠的弓箭手。', 1),
(5011, 'Soldier_5011', '骑兵', 'SoldierHead', 1, 3, 3, 1.0, 30.0, 80, 1, 3, 0, 0, 0, '骑兵，忠勇可靠的骑兵。', 1),
(5015, 'Soldier_5015', '长枪兵', 'SoldierHead', 1, 1, 1, 1.0, 30.0, 80, 1, 1, 0, 0, 0, '长枪兵，忠勇可靠的长枪兵。', 1),
(5018, 'Soldier_5018', '投石车', 'SoldierHead', 1, 4, 4, 1.0, 30.0, 80, 1, 4, 0, 0, 0, '投石车，忠勇可靠的投石车。', 1),
(5022, 'Soldier_5022', '谋士', 'SoldierHead', 1, 5, 5, 1.0, 30.0, 80, 1, 5, 0, 0, 0, '谋士，忠勇可靠的谋士。', 1),
(9001, 'Tower_9001', '粮仓', 'Tower', 1, 0, 0, 0.0, 0.0, 0, 1, 0, 0, 0, 0, '产出粮草。', 0),
(9002, 'Tower_9002', '箭塔', 'Tower', 1, 7, 0, 1.0, 0.0, 400, 1, 7, 0, 0, 0, '射击来犯之敌。', 0);

CREATE TABLE fragment (Id, BaseId, TrId, Star, Icon, Name);
INSERT INTO fragment VALUES
(101, 1, 1, 3, 101, '传国玉玺碎片一'),
(102, 2, 1, 3, 102, '传国玉玺碎片二'),
(103, 3, 1, 3, 103, '传国玉玺碎片三');

CREATE TABLE roleexp (Id, PType, Level, MaxExp, Diamond, Power);
INSERT INTO roleexp VALUES
(1, 1, 1, 100, 10, 5),
(2, 1, 2, 200, 10, 5),
(3, 1, 3, 300, 10, 5),
(4, 1, 4, 400, 10, 5),
(5, 1, 5, 500, 10, 5),
(6, 1, 6, 600, 10, 5),
(7, 1, 7, 700, 10, 5),
(8, 1, 8, 800, 10, 5),
(9, 1, 9, 900, 10, 5),
(10, 1, 10, 1000, 10, 5),
(11, 1, 11, 1100, 10, 5),
(12, 1, 12, 1200, 10, 5),
(13, 1, 13, 1300, 10, 5),
(14, 1, 14, 1400, 10, 5),
(15, 1, 15, 1500, 10, 5),
(16, 1, 16, 1600, 10, 5),
(17, 1, 17, 1700, 10, 5),
(18, 1, 18, 1800, 10, 5),
(19, 1, 19, 1900, 10, 5),
(20, 1, 20, 2000, 10, 5),
(21, 2, 1, 200, 20, 5),
(22, 2, 2, 400, 20, 5),
(23, 2, 3, 600, 20, 5),
(24, 2, 4, 800, 20, 5),
(25, 2, 5, 1000, 20, 5),
(26, 2, 6, 1200, 20, 5),
(27, 2, 7, 1400, 20, 5),
(28, 2, 8, 1600, 20, 5),
(29, 2, 9, 1800, 20, 5),
(30, 2, 10, 2000, 20, 5),
(31, 2, 11, 2200, 20, 5),
(32, 2, 12, 2400, 20, 5),
(33, 2, 13, 2600, 20, 5),
(34, 2, 14, 2800, 20, 5),
(35, 2, 15, 3000, 20, 5),
(36, 2, 16, 3200, 20, 5),
(37, 2, 17, 3400, 20, 5),
(38, 2, 18, 3600, 20, 5),
(39, 2, 19, 3800, 20, 5),
(40, 2, 20, 4000, 20, 5),
(41, 3, 1, 300, 30, 5),
(42, 3, 2, 600, 30, 5),
(43, 3, 3, 900, 30, 5),
(44, 3, 4, 1200, 30, 5),
(45, 3, 5, 1500, 30, 5),
(46, 3, 6, 1800, 30, 5),
(47, 3, 7, 2100, 30, 5),
(48, 3, 8, 2400, 30, 5),
(49, 3, 9, 2700, 30, 5),
(50, 3, 10, 3000, 30, 5),
(51, 3, 11, 3300, 30, 5),
(52, 3, 12, 3600, 30, 5),
(53, 3, 13, 3900, 30, 5),
(54, 3, 14, 4200, 30, 5),
(55, 3, 15, 4500, 30, 5),
(56, 3, 16, 4800, 30, 5),
(57, 3, 17, 5100, 30, 5),
(58, 3, 18, 5400, 30, 5),
(59, 3, 19, 5700, 30, 5),
(60, 3, 20, 6000, 30, 5);

CREATE TABLE guide (Id, Finish, FinishPar);
INSERT INTO guide VALUES
(1, 2, 1),
(2, 3, 500201),
(3, 1, 0);

CREATE TABLE soldierupgrade (Id, Exp, TotalExp);
INSERT INTO soldierupgrade VALUES
(1, 100, 0),
(2, 200, 100),
(3, 300, 300),
(4, 400, 600),
(5, 500, 1000),
(6, 600, 1500),
(7, 700, 2100),
(8, 800, 2800),
(9, 900, 3600),
(10, 1000, 4500),
(11, 1100, 5500),
(12, 1200, 6600),
(13, 1300, 7800),
(14, 1400, 9100),
(15, 1500, 10500),
(16, 1600, 12000),
(17, 1700, 13600),
(18, 1800, 15300),
(19, 1900, 17100),
(20, 2000, 19000);

CREATE TABLE miscellaneous (Id, Value);
INSERT INTO miscellaneous VALUES
(23, 2),
(24, 10);

CREATE TABLE monster (Id, Atk, HP, Crit, CritHurt, Dodge, ModelId, IsBoss, SkillId);
INSERT INTO monster VALUES
(10001, 25.0, 200.0, 0.0, 1.5, 0.0, 5001, 0, 0),
(10002, 30.0, 140.0, 0.0, 1.5, 0.0, 5002, 0, 0),
(10003, 80.0, 2000.0, 0.1, 2.0, 0.05, 5011, 1, 0);

CREATE TABLE boss (Id, Name, Skl, Sort, AtkS, WS, AtkD, Volume, Attack1, Attack2, Attack3, SkillId, AtkGrowth, GrowthInterval, Atk, HP, Crit, CritHurt, Dodge, ModelId);
INSERT INTO boss VALUES
(1, '张角', 'Boss_1', 1, 1.5, 20.0, 120, 3, 3, 0, 0, 1, 0.1, 30.0, 200.0, 100000.0, 0.1, 2.0, 0.0, 5011);

CREATE TABLE bosscopies (Id, BossId, BottomPicture, BgSize, FightBg, FightMus);
INSERT INTO bosscopies VALUES (1, 1, 1, 1, 1, 1);

CREATE TABLE attack (Id, AtkType, AtkRange, AtkEff, HitEff, HitNum, AtkSound, ImpactSound, HitSound, CD, HurtCoefficient, FlySpeed, FlyHeight, BuffId, Weights);
INSERT INTO attack VALUES
(1, 1, 0, 1, 1, 1, 1, 1, 1, 1.5, 1.0, 0, 0, 0, 0),
(2, 2, 0, 2, 1, 1, 2, 1, 1, 2.0, 1.0, 600, 80, 0, 0),
(3, 1, 0, 1, 1, 1, 1, 1, 1, 1.8, 1.2, 0, 0, 0, 0),
(4, 2, 60, 2, 1, 1, 2, 1, 1, 3.0, 1.5, 400, 200, 0, 20),
(5, 2, 0, 2, 1, 1, 2, 1, 1, 2.5, 1.3, 500, 60, 0, 0),
(7, 2, 0, 2, 1, 1, 2, 1, 1, 2.0, 1.0, 600, 80, 0, 0);

CREATE TABLE attackeffect (Id, AnimType, FlyType, AnimName, StartNum, RunningNum, EndNum, Direction, Boom);
INSERT INTO attackeffect VALUES
(1, 1, 0, 'Effect_Slash', 1, 3, 6, 0, ''),
(2, 2, 1, 'Effect_Arrow', 1, 2, 4, 0, 'Effect_Boom');

CREATE TABLE copies (Id, Name, CopiesType, DupChap, ArmsExp);
INSERT INTO copies VALUES
(1, '桃园结义', 1, 1, 10),
(2, '黄巾之乱', 1, 1, 12),
(3, '讨伐董卓', 1, 1, 14),
(4, '聚宝盆', 2, 1, 0),
(5, '虎牢关', 1, 1, 16),
(6, '官渡之战', 1, 2, 18),
(7, '长坂坡', 1, 2, 20),
(8, '粮道争夺', 3, 2, 20),
(9, '华容道', 1, 2, 22),
(10, '定军山', 1, 2, 24),
(101, '进阶试炼', 4, 1, 15),
(102, '精炼试炼', 4, 2, 20);

CREATE TABLE copiesitem (Id, CopiesId, GoodsId, GdsType, GdsCount);
INSERT INTO copiesitem VALUES
(1, 1, 500101, 5, 1),
(2, 1, 0, 3, 100),
(3, 1, 2001, 7, 1),
(4, 2, 500201, 5, 1),
(5, 2, 501101, 5, 1),
(6, 2, 1001, 13, 1),
(7, 3, 1, 6, 1),
(8, 101, 2001, 7, 2),
(9, 102, 2002, 7, 1),
(10, 102, 2001, 7, 3);

CREATE TABLE chapterreward (Id, ItemType1, ItemId1, ItemNum1, ItemType2, ItemId2, ItemNum2, ItemType3, ItemId3, ItemNum3, ItemType4, ItemId4, ItemNum4);
INSERT INTO chapterreward VALUES
(1, 3, 0, 1000, 2, 0, 50, 6, 1, 1, 5, 500201, 1),
(2, 3, 0, 2000, 2, 0, 100, 6, 2, 1, 5, 501101, 1);

CREATE TABLE track (Id);
INSERT INTO track VALUES (8);

CREATE TABLE tower (Id, BattleId, ModelId, Atk, HP, Crit, CritHurt, Dodge, PosX, PosY, Food);
INSERT INTO tower VALUES
(1, 1, 9001, 0.0, 1000.0, 0.0, 0.0, 0.0, -420, -60, 2),
(2, 1, 9002, 30.0, 1500.0, 0.0, 1.5, 0.0, -360, 80, 0),
(3, 10001, 9001, 0.0, 1000.0, 0.0, 0.0, 0.0, -420, -60, 2),
(4, 10001, 9002, 30.0, 1500.0, 0.0, 1.5, 0.0, -360, 80, 0),
(5, 10002, 9001, 0.0, 1000.0, 0.0, 0.0, 0.0, -420, -60, 2),
(6, 10002, 9002, 30.0, 1500.0, 0.0, 1.5, 0.0, -360, 80, 0);

CREATE TABLE message (Id, Type, Message);
INSERT INTO message VALUES
(1, 1, '士兵升星后攻击与生命都会大幅提升。'),
(2, 1, '同一阵容中的同袍士兵会获得额外加成。'),
(3, 1, '竞技场积分越高，段位奖励越丰厚。');

CREATE TABLE recharge (Id, Type, OrigPrice, CurrPrice, Multiple);
INSERT INTO recharge VALUES
(1, 1, 60, 6, 10),
(2, 2, 300, 98, 3);

CREATE TABLE rechargereward (Id, RecId, ItemType, ItemId, ItemNum);
INSERT INTO rechargereward VALUES
(1, 1, 2, 0, 60),
(2, 1, 5, 500201, 1),
(3, 2, 2, 0, 300);

CREATE TABLE fund (PType, Level, ItemNum);
INSERT INTO fund VALUES (1, 5, 100), (1, 10, 200), (1, 15, 300), (1, 20, 500);

CREATE TABLE friendapply (Id, ItemType, ItemId, Icon, Num, ItemNum);
INSERT INTO friendapply VALUES
(1, 2, 0, 2, 20, 20),
(2, 5, 500101, 5001, 1, 1);

CREATE TABLE task (Id, Type, Level, MGroup, ConType, Count, Param, Name, Desc, Icon, LinkUI, EndTime, ItemT1, ItemId1, ItemNum1, ItemT2, ItemId2, ItemNum2, ItemT3, ItemId3, ItemNum3, ItemT4, ItemId4, ItemNum4);
INSERT INTO task VALUES
(100101, 1, 1, 1001, 0, 3, '1,3', '初露锋芒', '战队等级达到3级', '1', -1, 0, 2, 0, 50, 3, 0, 1000, -1, 0, 0, -1, 0, 0),
(100102, 1, 1, 1001, 0, 5, '1,5', '小有名气', '战队等级达到5级', '1', -1, 0, 2, 0, 100, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(100201, 1, 1, 1002, 5, 3, '0', '初入战场', '通关3个普通关卡', '2', 111, 0, 5, 500201, 1, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(100202, 1, 3, 1002, 5, 6, '0', '百战之师', '通关6个普通关卡', '2', 111, 0, 7, 2001, 5, 3, 0, 2000, -1, 0, 0, -1, 0, 0),
(200101, 2, 1, 2001, 4, 1, '0', '切磋武艺', '与好友切磋1次', '3', 107, 0, 3, 0, 500, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(300101, 0, 1, 3001, 5, 5, '0', '限时征战', '活动期间通关5个普通关卡', '4', 111, 1893456000, 2, 0, 200, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(100301, 1, 6, 1003, 0, 6, '1,6', '声名鹊起', '战队等级达到6级', '1', -1, 0, 2, 0, 100, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(200102, 2, 1, 2002, 8, 1, '0', '竞技切磋', '参加竞技场1次', '3', 106, 0, 3, 0, 500, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(200103, 2, 1, 2003, 7, 1, '0', '无尽征途', '参加无尽模式1次', '3', 109, 0, 3, 0, 500, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(200104, 2, 1, 2004, 3, 1, '0', '讨伐魔王', '挑战世界BOSS1次', '3', 110, 0, 3, 0, 500, -1, 0, 0, -1, 0, 0, -1, 0, 0);

CREATE TABLE activitytask (Id, MGroup, ShowId, ConType, Count, IconShow, SmallIcon, Name, Desc, ParentName, ParentDesc, ItemT1, ItemId1, ItemNum1, ItemT2, ItemId2, ItemNum2, ItemT3, ItemId3, ItemNum3, ItemT4, ItemId4, ItemNum4);
INSERT INTO activitytask VALUES
(30500, 305, 0, 0, 0, 0, '', '', '', '开服冲级', '活动期间战队等级达到要求即可领取奖励。', -1, 0, 0, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(30501, 305, 1, 0, 5, 3, '', '战队等级达到5级', '', '', '', 2, 0, 100, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(30502, 305, 2, 0, 10, 3, '', '战队等级达到10级', '', '', '', 2, 0, 200, 5, 501101, 1, -1, 0, 0, -1, 0, 0),
(30600, 306, 0, 0, 0, 0, '', '', '', '充值返利', '活动期间累计充值即可领取返利。', -1, 0, 0, -1, 0, 0, -1, 0, 0, -1, 0, 0),
(30601, 306, 1, 0, 60, 1, 'zuanshi', '累计充值', '60', '', '', 2, 0, 60, -1, 0, 0, -1, 0, 0, -1, 0, 0);

CREATE TABLE activity (MGroup, ShowId, Icon, WordIcon);
INSERT INTO activity VALUES (305, 1, 1, 1), (306, 2, 2, 2);

CREATE TABLE randomname (Type, Name);
INSERT INTO randomname VALUES
(1, '赵'), (1, '钱'), (1, '孙'), (1, '李'), (1, '诸葛'), (1, '司马'),
(2, '子龙'), (2, '孟德'), (2, '云长'), (2, '翼德'), (2, '仲谋'), (2, '伯约');

CREATE TABLE shieldword (Word);
INSERT INTO shieldword VALUES ('管理员'), ('客服'), ('系统'), ('GM'), ('官方');
