/*
 * Models one player soldier on the client: identity, level and star, four skill and four equipment
 * slots, base stats, bonus fields and the final stats derived from both. Each static Create
 * overload makes an empty object and runs the matching Init. Init loads the SoldierBase record by
 * keyId, copies the source fields, then builds skills, base stats and family entries, and for
 * owned and friend soldiers also the bonuses. CalculateAddition rebuilds the bonuses from zero out
 * of worn equipment and reached family tiers. The remaining classes are plain records for attacks,
 * effects, buffs, boss rewards, support players, servers and the card shop.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class PlayerSoldier
{

    /// <summary>
    /// Family entries built by CalculateFamilyInfo. They stay null until then, and
    /// CalculateAddition loops over them, so the list has to exist before bonuses are computed.
    /// </summary>
    private List<SoldierFamilyInfo> familyInfos = null;
    /// <summary>
    /// Cached base record. GetBaseData reloads it whenever its Star or BaseId no longer matches
    /// star and baseID.
    /// </summary>
    private SoldierBase baseData;

    public int id { get; set; }
    public int keyId { get; set; }
    public int baseID { get; set; }// 基础英雄数据id
    public int maxLv { get; set; }// 最大等级
    public int lv { get; set; }// 当前等级
    public int star { get; set; }// 当前星级
    public int curExp { get; set; }// 当前经验
    public int evolve { get; set; }// 当前进阶等级
    /// <summary>
    /// 1 when the base record's Star equals its MaxStar, else 0; set by every Init.
    /// </summary>
    public int openS { get; set; }
    /// <summary>
    /// Team the soldier belongs to, compared with TeamMark.ATeam and TeamMark.BTeam in
    /// GetOwnTeamKeyIdList. It is taken from the first digit of IsTeam.
    /// </summary>
    public int mark { get; set; }
    /// <summary>
    /// Slot within that team, taken from the second digit of IsTeam.
    /// </summary>
    public int teamPos { get; set; }
    public int locked { get; set; }

    public SkillData sk1Info { get; set; }
    public SkillData sk2Info { get; set; }
    public SkillData sk3Info { get; set; }
    public SkillData sk4Info { get; set; }

    public EquipmentData weapon { get; set; }
    public EquipmentData armor { get; set; }
    public EquipmentData ornament { get; set; }
    public EquipmentData shoes { get; set; }

    //加成
    // 基础基数
    
    public int Atk { get; set; } //攻击力
    public int HP { get; set; } //血量
    public float AtkSpeed { get; set; } //攻速
    public float MoveSpeed { get; set; } //移动速度
    public float AtkRange { get; set; } //攻击范围
    public int AtkDistance { get; set; } //侦查范围
    public float Crit { get; set; } //暴击率
    public float CritHurt { get; set; } //暴击伤害
    public float Dodge { get; set; } //闪避
    public float Food { get; set; } //降低出兵消耗
    public float CD { get; set; } //减少出兵时间

    //额外加成
    public float AddAtk { get; set; }
    /// <summary>
    /// PublicTools.AddSoldierAttr sums fractions or flat amounts into these Add* values.
    /// InitAddition zeroes them and CalculateAddition rebuilds them, so any value written here from
    /// elsewhere is lost at the next recalculation.
    /// </summary>
    public float AddHP { get; set; }
    public float AddAtkSpeed { get; set; }
    public float AddMoveSpeed { get; set; }
    public float AddAtkRange { get; set; }
    public float AddAtkDistance { get; set; }
    public float AddCrit { get; set; }
    public float AddCritHurt { get; set; }
    public float AddDodge { get; set; }
    public float AddFoodChance { get; set; }
    public float AddCDChance { get; set; }

    //最终加成
    public int SoldierAtk
    {
        // Percentage bonus truncated toward zero: Atk 200 with AddAtk 0.25 gives 250, and with
        // 0.333 gives 266.
        get { return (int)(Atk * (1 + AddAtk)); }
    }
    public int SoldierHP
    {
        get { return (int)(HP * (1 + AddHP)); }
    }
    public float SoldierAtkSpeed
    {
        get { return AtkSpeed * (1 + AddAtkSpeed); }
    }
    public float SoldierMoveSpeed
    {
        get { return MoveSpeed * (1 + AddMoveSpeed); }
    }
    public float SoldierAtkRange
    {
        get { return AtkRange * (1 + AddAtkRange); }
    }
    public int SoldierAtkDistance
    {
        get { return (int)(AtkDistance * (1 + AddAtkDistance)); }
    }
    public float SoldierCrit
    {
        // Crit chance adds rather than multiplies: 0.1 plus a bonus of 0.05 gives 0.15.
        get { return Crit + AddCrit; }
    }
    public float SoldierCritHurt
    {
        get { return CritHurt + AddCritHurt; }
    }
    public float SoldierDodge
    {
        // Dodge, unlike crit, is scaled: 0.2 with AddDodge 0.5 gives 0.3.
        get { return Dodge * (1 + AddDodge); }
    }
    public float SoldierFood
    {
        // Food cost shrinks by the fraction: Food 10 with AddFoodChance 0.2 gives 8, and a
        // fraction of 1 gives 0.
        get { return Food * (1 - AddFoodChance); }
    }
    public float SoldierCD
    {
        // Cooldown is divided rather than multiplied: CD 12 with AddCDChance 0.5 gives 8, and with
        // 1.0 it is halved to 6.
        get { return CD / (1 + AddCDChance); }
    }

    /// <summary>
    /// Leaves familyInfos null and every equipment slot empty. The Create overloads use this
    /// constructor and then run Init to fill everything else.
    /// </summary>
    public PlayerSoldier()
    {
        this.weapon = null;
        this.armor = null;
        this.ornament = null;
        this.shoes = null;
        this.openS = 0;
        this.mark = 0;
		this.teamPos = 0;
        this.locked = 0;

        this.Atk = 0;
        this.HP = 0;
        this.AtkSpeed = 0f;
        this.MoveSpeed = 0f;
        this.AtkRange = 0f;
        this.AtkDistance = 0;
        this.Crit = 0f;
        this.CritHurt = 0f;
        this.Dodge = 0;
        this.Food=0f;
        this.CD=0f;

		this.familyInfos = null;
    }

    /// <summary>
    /// Builds a level-1 soldier straight from the base record found by roleId. If no record is
    /// found, baseID, maxLv, star and the stats keep their defaults. Skills, family entries and
    /// bonuses are not computed here.
    /// </summary>
    public PlayerSoldier(int id, int roleId)
    {
        this.id = id;
        this.lv = 1;
        this.curExp = 0;
        this.evolve = 0;
        this.openS = 0;
        this.mark = 0;
        this.locked = 0;

        baseData = ManagerHelper.GetDBDataManager().GetSoldierBase(roleId);
        if (baseData != null)
        {
            this.baseID = baseData.BaseId;
            this.maxLv = baseData.MaxLv;
            this.star = baseData.Star;
            this.Atk = (int)baseData.Atk;
            this.HP = (int)baseData.HP;
            this.Food = baseData.Food;
            this.CD = (float)baseData.CD;
        }
		this.familyInfos = null;
    }

    /// <summary>
    /// Returns null only when Init returns false, and every Init overload in this class returns
    /// true.
    /// </summary>
    public static PlayerSoldier Create(NetPlayerSoldier data)
    {
        PlayerSoldier sd = new PlayerSoldier();
        if (sd != null && sd.Init(data))
        {
            return sd;
        }
        return null;
    }

    /// <summary>
    /// Loads an owned soldier from server data. Star is set before CalculateSkillInfo because
    /// skills are built from star. Evolve and lv are set before CalculateAttAddition because it
    /// scales Atk and HP by them.
    /// </summary>
    public bool Init(NetPlayerSoldier data)
    {
        baseData = ManagerHelper.GetDBDataManager().GetSoldierBase(data.KeyId);
        id = data.Id;
        keyId = data.KeyId;
        baseID = baseData.BaseId;
        maxLv = data.MaxLv;
        lv = data.Level;
        star = data.Star;
        curExp = data.Exp;
        evolve = data.Evolve;
        Food = data.Food;
        CD = (float)baseData.CD;
        openS = 0;
        // IsTeam packs team and slot as decimal digits: 12 gives mark 1 and teamPos 2. A value of
        // 0 means no team and gives 0 for both.
        mark = GetTeamMark(data.IsTeam);
        teamPos = GetTeamPos(data.IsTeam);
        locked = data.Locked;
        // Final value of openS; it replaces the 0 written a few lines above.
        openS = baseData.Star == baseData.MaxStar ? 1 : 0;
        CalculateSkillInfo();


        // Model type 7 and BaseType.Gold skip equipment and CalculateAttAddition, so their base
        // stats keep their prior values. For other types, an id of -1 leaves that slot empty.
        if (GetModelData().Type != 7 && GetModelData().Type != (int)BaseType.Gold )
        {
            if (data.WeaponId != -1)
                weapon = ManagerHelper.GetGameDataManager().GetEquipmentData(data.WeaponId);
            if (data.ArmorId != -1)
                armor = ManagerHelper.GetGameDataManager().GetEquipmentData(data.ArmorId);
            if (data.OrnamentId != -1)
                ornament = ManagerHelper.GetGameDataManager().GetEquipmentData(data.OrnamentId);
            if (data.ShoesId != -1)
                shoes = ManagerHelper.GetGameDataManager().GetEquipmentData(data.ShoesId);
            CalculateAttAddition();
        }

        // Family entries must exist before CalculateAddition iterates them. AddNum starts at 0
        // here, so only tiers with Key 0 or less count until CalculateFamilyAddition runs.
        CalculateFamilyInfo();
        CalculateAddition();
        return true;
    }

    /**
     * 好友
     * */
    public static PlayerSoldier Create(NetFriendSoldier data)
    {
        PlayerSoldier sd = new PlayerSoldier();
        if (sd != null && sd.Init(data))
        {
            return sd;
        }
        return null;
    }

    /// <summary>
    /// Builds a friend's soldier. Unlike the owned path, Food comes from the base record, curExp
    /// and locked keep their defaults, and no equipment is loaded. Evolve is one step per five
    /// levels that maxLv exceeds the base MaxLv: 60 over 50 gives 2, and 59 over 50 gives 1.
    /// </summary>
    public bool Init(NetFriendSoldier data)
    {
        baseData = ManagerHelper.GetDBDataManager().GetSoldierBase(data.KeyId);
        id = data.Id;
        keyId = data.KeyId;
        baseID = baseData.BaseId;
        maxLv = data.MaxLv;
        star = data.Star;
        lv = data.Level;
        Food = baseData.Food;
        CD = (float)baseData.CD;
        evolve = (maxLv - baseData.MaxLv) / 5;
        openS = baseData.Star == baseData.MaxStar ? 1 : 0;

        // AtkRange is assigned after CalculateAttAddition because that method resets it to 0. The
        // value comes from the model's first attack record.
        if (GetModelData().Type != 7 && GetModelData().Type != (int)BaseType.Gold)
        {
            AttackData ad = SQLiteDataManager.GetInstance().GetAttackData(baseData.GetModelData().Attack1);
            CalculateAttAddition();
            this.AtkRange = ad.AtkRange;
        }

        CalculateSkillInfo();
        CalculateFamilyInfo();
        CalculateAddition();
        return true;
    }
    /**
     * 其他英雄
     * */
    public static PlayerSoldier Create(NetOtherSoldier data)
    {
        PlayerSoldier sd = new PlayerSoldier();
        if (sd != null && sd.Init(data))
        {
            return sd;
        }
        return null;
    }

    /// <summary>
    /// Same as the friend path, except star always comes from the base record and evolve from the
    /// server. CalculateAddition is not called, so the Add* fields keep their default of zero.
    /// </summary>
    public bool Init(NetOtherSoldier data)
    {
        baseData = ManagerHelper.GetDBDataManager().GetSoldierBase(data.KeyId);
        id = data.Id;
        keyId = data.KeyId;
        baseID = baseData.BaseId;
        maxLv = data.MaxLv;
        star = baseData.Star;
        lv = data.Level;
        Food = baseData.Food;
        CD = (float)baseData.CD;
        evolve = data.Evolve;
        openS = baseData.Star == baseData.MaxStar ? 1 : 0;

        if (GetModelData().Type != 7 && GetModelData().Type != (int)BaseType.Gold)
        {
            AttackData ad = SQLiteDataManager.GetInstance().GetAttackData(baseData.GetModelData().Attack1);
            CalculateAttAddition();
            this.AtkRange = ad.AtkRange;
        }
        CalculateSkillInfo();
        CalculateFamilyInfo();
        return true;
    }
    /**
     * 上阵中
     * */
    public static PlayerSoldier Create(int id, int keyId)
    {
        PlayerSoldier sd = new PlayerSoldier();
        if (sd != null && sd.Init(id, keyId))
        {
            return sd;
        }
        return null;
    }

    /// <summary>
    /// Builds a soldier known only by id and keyId, at level 1 and base star. Because maxLv is
    /// copied from baseData.MaxLv, the evolve formula below always yields 0.
    /// </summary>
    public bool Init(int id, int keyId)
    {
        baseData = ManagerHelper.GetDBDataManager().GetSoldierBase(keyId);
        this.id = id;
        this.keyId = keyId;
        baseID = baseData.BaseId;
        maxLv = baseData.MaxLv;
        star = baseData.Star;
        lv = 1;

        Food = baseData.Food;
        CD = (float)baseData.CD;
        evolve = (maxLv - baseData.MaxLv) / 5;
        openS = baseData.Star == baseData.MaxStar ? 1 : 0;

        if (GetModelData().Type != 7 && GetModelData().Type != (int)BaseType.Gold)
        {
            AttackData ad = SQLiteDataManager.GetInstance().GetAttackData(baseData.GetModelData().Attack1);
            CalculateAttAddition();
            this.AtkRange = ad.AtkRange;
        }

        CalculateSkillInfo();
        CalculateFamilyInfo();
        return true;
    }
    /// <summary>
    /// Zeroes every bonus. CalculateAddition starts with this call, so bonuses never pile up across
    /// recalculations.
    /// </summary>
    public void InitAddition()
    {
        this.AddAtk = 0f;
        this.AddHP = 0f; ;
        this.AddAtkSpeed = 0f;
        this.AddMoveSpeed = 0f;
        this.AddAtkRange = 0f;
        this.AddAtkDistance = 0f;
        this.AddCrit = 0f;
        this.AddCritHurt = 0f;
        this.AddDodge = 0f;
        this.AddFoodChance = 0f;
        this.AddCDChance = 0f;
    }


    /// <summary>
    /// Equips by the item's Parts value: 1 weapon, 2 armor, 3 ornament, 4 shoes. The item
    /// previously in the slot gets SoldierId -1 and its Id is returned so the caller can unload it;
    /// -1 means the slot was empty. The new item's SoldierId is not set here. Any other Parts value
    /// changes no slot but still recalculates bonuses.
    /// </summary>
    public int PutOnEquipment(EquipmentData data)
    {
        int unloadId = (-1);

        int part = data.GetBaseData().Parts;
        if (part == 1)
        {
            if (this.weapon != null)
            {
                //卸下之前的装备
                this.weapon.SoldierId = (-1);
                unloadId = this.weapon.Id;
            }
            this.weapon = data;

        }
        else if (part == 2)
        {
            if (this.armor != null)
            {
                //卸下之前的装备
                this.armor.SoldierId = (-1);
                unloadId = this.armor.Id;
            }
            this.armor = data;
        }
        else if (part == 3)
        {
            if (this.ornament != null)
            {
                //卸下之前的装备
                this.ornament.SoldierId = (-1);
                unloadId = this.ornament.Id;
            }
            this.ornament = data;
        }
        else if (part == 4)
        {
            if (this.shoes != null)
            {
                //卸下之前的装备
                this.shoes.SoldierId = (-1);
                unloadId = this.shoes.Id;

            }
            this.shoes = data;
        }
        this.InitAddition();
        CalculateAddition();
        return unloadId;
    }
    //-1 不需要服务器卸载之前的元素
    public int PutOffEquipment(int parts)
    {
        // Uses the same slot numbering as PutOnEquipment but empties the slot. Returns the removed
        // item's Id, or -1 when nothing was worn or parts is outside 1 to 4.
        int unloadId = (-1);
        if (parts == 1)
        {
            if (this.weapon != null)
            {
                //卸下之前的装备
                this.weapon.SoldierId = (-1);
                unloadId = this.weapon.Id;
            }
            this.weapon = null;

        }
        else if (parts == 2)
        {
            if (this.armor != null)
            {
                //卸下之前的装备
                this.armor.SoldierId = (-1);
                unloadId = this.armor.Id;
            }
            this.armor = null;
        }
        else if (parts == 3)
        {
            if (this.ornament != null)
            {
                //卸下之前的装备
                this.ornament.SoldierId = (-1);
                unloadId = this.ornament.Id;
            }
            this.ornament = null;
        }
        else if (parts == 4)
        {
            if (this.shoes != null)
            {
                //卸下之前的装备
                this.shoes.SoldierId = (-1);
                unloadId = this.shoes.Id;

            }
            this.shoes = null;
        }
        this.InitAddition();
        CalculateAddition();
        return unloadId;

    }


    /// <summary>
    /// Copies identity, progress and base stats from another soldier. keyId, teamPos, skills,
    /// equipment, family entries and the Add* bonuses keep this object's values, and nothing is
    /// recalculated.
    /// </summary>
    public void Reset(PlayerSoldier data)
    {
        id = data.id;
        baseID = data.baseID;// 基础英雄数据id
        maxLv = data.maxLv;// 最大等级
        lv = data.lv;// 当前等级
        star = data.star;// 当前星级
        curExp = data.curExp;// 当前经验
        evolve = data.evolve;// 当前进阶等级
        Atk = data.Atk;
        HP = data.HP;
        Food = data.Food;
        openS = data.openS;
        mark = data.mark;
        locked = data.locked;
        baseData = data.baseData;
    }

    /// <summary>
    /// Experience needed at the current level, looked up on every read so it follows lv after a
    /// level-up.
    /// </summary>
    public int maxExp
    {
        get
        {
            return  SQLiteDataManager.GetInstance().GetSoldierUpgradeData(lv).Exp;
        }
    }

    /// <summary>
    /// 计算属性
    /// </summary>
    public void CalculateAttAddition()
    {
        // Calls GetBaseData first so that a changed star or baseID loads the matching record
        // before any stats are read.
        this.baseData = this.GetBaseData();
        //初始化原始的属性值--英雄核心数据
        this.Atk = PublicTools.CalculateAtt(this.baseData.Atk, this.evolve, this.lv);
        this.HP = PublicTools.CalculateAtt(this.baseData.HP, this.evolve, this.lv);
        this.AtkSpeed = (float)(this.baseData.GetModelData().AtkS);
        this.MoveSpeed = (float)(this.baseData.GetModelData().WS);
        this.AtkRange = 0;//範囲
        this.AtkDistance = this.baseData.GetModelData().AtkD;
        this.Crit = (float)this.baseData.Crit;
        this.CritHurt = (float)this.baseData.CritHurt;
    }

    //读取技能信息
    public void CalculateSkillInfo()
    {
        this.baseData = this.GetBaseData();
        // A slot whose Set id is 0 or less is skipped and keeps any SkillData it already held.
        // Each skill is built with the soldier's current star.
        if (this.baseData.Set1 > 0) sk1Info = new SkillData(this.baseData.Set1, this.baseData.Set1Star, this.star);
        if (this.baseData.Set2 > 0) sk2Info = new SkillData(this.baseData.Set2, this.baseData.Set2Star, this.star);
        if (this.baseData.Set3 > 0) sk3Info = new SkillData(this.baseData.Set3, this.baseData.Set3Star, this.star);
        if (this.baseData.Set4 > 0) sk4Info = new SkillData(this.baseData.Set4, this.baseData.Set4Star, this.star);
    }

    //计算附加属性
    public void CalculateAddition()
    {
        // Starting from zero makes the method repeatable: calling it twice gives the same bonuses.
        InitAddition();

        float value = 0f;
        if (weapon != null)
        {
            // Equipment bonus grows linearly with item level: Value1 50 and Growth1 5 at level 3
            // give 65. The bonus goes to the stat named by Attributes1.
            value = (float)(weapon.GetBaseData().Value1 + weapon.GetBaseData().Growth1 * weapon.Level);
            PublicTools.AddSoldierAttr(this, weapon.GetBaseData().Attributes1, value);
        }
        if (armor != null)
        {
            value = (float)(armor.GetBaseData().Value1 + armor.GetBaseData().Growth1 * armor.Level);
            PublicTools.AddSoldierAttr(this, armor.GetBaseData().Attributes1, value);
        }
        if (ornament != null)
        {
            value = (float)(ornament.GetBaseData().Value1 + ornament.GetBaseData().Growth1 * ornament.Level);
            PublicTools.AddSoldierAttr(this, ornament.GetBaseData().Attributes1, value);
        }
        if (shoes != null)
        {
            value = (float)(shoes.GetBaseData().Value1 + shoes.GetBaseData().Growth1 * shoes.Level);
            PublicTools.AddSoldierAttr(this, shoes.GetBaseData().Attributes1, value);
        }

        List<SoldierAddInfo> addInfo = null;
        // A family tier applies once AddNum reaches its Key: with AddNum 3, tiers keyed 2 and 3
        // apply but 4 does not. Tier values are text parsed with the invariant culture, so 0.05
        // reads the same on any device.
        for (int i = 0; i < this.familyInfos.Count; i++)
        {
            addInfo = this.familyInfos[i].AddInfo;
            for (int j = 0; j < addInfo.Count; j++)
            {
                if (addInfo[j].Key <= this.familyInfos[i].AddNum)
                {
                    for (int k = 0; k < addInfo[j].AddAttr.Count; k++)
                    {
                        PublicTools.AddSoldierAttr(this,
                            addInfo[j].AddAttr[k].Prop,
                            float.Parse(addInfo[j].AddAttr[k].Value, System.Globalization.CultureInfo.InvariantCulture));
                    }
                }
            }
        }

    }

    public SoldierBase GetBaseData()
    {
        // Reloading is keyed on baseID and star, so raising star swaps in that star's record. The
        // first load in each Init uses keyId instead.
        if (this.baseData == null || this.baseData.Star != star || this.baseData.BaseId != this.baseID)
        {
            this.baseData = ManagerHelper.GetDBDataManager().GetSoldierBase(baseID, star);
        }
        return this.baseData;
    }

    /// <summary>
    /// Rebuilds the family list from the base record's Family field, a semicolon-separated id list:
    /// "3;7" gives two entries, and "-1" leaves the list empty. Each entry starts with AddNum 0
    /// until CalculateFamilyAddition fills in the counts. An id that is not an integer makes
    /// Convert.ToInt32 throw.
    /// </summary>
    public void CalculateFamilyInfo()
    {
        this.familyInfos = new List<SoldierFamilyInfo>();

        if (GetBaseData().Family == "-1")
        {
            return;
        }

        string[] famliyIds = GetBaseData().Family.Split(';');
        int idx = 0;
        int famliyId = 0;
        SoldierFamilyDB sfDB = null;
        SoldierFamilyInfo sfInfo = null;
        for (idx = 0; idx < famliyIds.Length; idx++)
        {
            famliyId = Convert.ToInt32(famliyIds[idx]);
            sfDB = ManagerHelper.GetDBDataManager().GetSoldierFamilyData(famliyId);
            sfInfo = new SoldierFamilyInfo();
            sfInfo.FamilyId = famliyId;
            sfInfo.BaseData = sfDB;
            sfInfo.AddInfo = sfDB.GetSoldierAddtion();
            sfInfo.AddNum = 0;
            this.familyInfos.Add(sfInfo);
        }
    }
    /// <summary>
    /// For each family, counts how many of its five member keyIds appear in this soldier's team,
    /// then recalculates all bonuses. If the family list is missing it is built first; both
    /// branches then run the same counting loop.
    /// </summary>
    public void CalculateFamilyAddition()
    {
        List<int> teamList = GetOwnTeamKeyIdList();
        List<int> memberList = new List<int>();
        if (this.familyInfos == null)
        {
            CalculateFamilyInfo();
            for (int i = 0; i < this.familyInfos.Count; i++)
            {
                memberList.Clear();
                memberList.Add(this.familyInfos[i].BaseData.Member1);
                memberList.Add(this.familyInfos[i].BaseData.Member2);
                memberList.Add(this.familyInfos[i].BaseData.Member3);
                memberList.Add(this.familyInfos[i].BaseData.Member4);
                memberList.Add(this.familyInfos[i].BaseData.Member5);

                // CompareList adds one per matching pair, so a keyId that appears twice in the
                // team, or twice among the members, is counted twice.
                this.familyInfos[i].AddNum = CompareList(memberList, teamList).Count;
            }
        }
        else
        {
            for (int i = 0; i < this.familyInfos.Count; i++)
            {
                memberList.Clear();
                memberList.Add(this.familyInfos[i].BaseData.Member1);
                memberList.Add(this.familyInfos[i].BaseData.Member2);
                memberList.Add(this.familyInfos[i].BaseData.Member3);
                memberList.Add(this.familyInfos[i].BaseData.Member4);
                memberList.Add(this.familyInfos[i].BaseData.Member5);

                this.familyInfos[i].AddNum = CompareList(memberList, teamList).Count;
            }
        }

        CalculateAddition();
    }
    public List<SoldierFamilyInfo> GetSoldierAddInfo()
    {
        return this.familyInfos;
    }

    /// <summary>
    /// Maps the soldier's team to keyIds. mark picks the A or B list of soldier ids, each id is
    /// resolved through PlayerDataManager, and ids with no soldier are skipped. Any other mark
    /// gives an empty list, so no family tier above Key 0 applies.
    /// </summary>
    public List<int> GetOwnTeamKeyIdList()
    {
        //自己队伍中所有的keyid-berst和lastkey
        List<int> teamList = null;//本装备英雄所在的队伍
        List<int> ATeamList = ManagerHelper.GetGameDataManager().GetPlayerInfo().ATeamList;//lasttime
        List<int> BTeamList = ManagerHelper.GetGameDataManager().GetPlayerInfo().BTeamList;//best
        if (this.mark == TeamMark.ATeam)
        {
            teamList = ATeamList;
        }
        else if (this.mark == TeamMark.BTeam)
        {
            teamList = BTeamList;
        }
        List<int> ownList = new List<int>();
        if (teamList != null)
        {


            for (int i = 0; i < teamList.Count; i++)
            {
                PlayerSoldier sd = PlayerDataManager.GetInstance().FindSoldier(teamList[i]);
                if (sd != null)
                {
                    ownList.Add(sd.keyId);

                }

            }
        }
        return ownList;
    }
    /// <summary>
    /// Returns each element of a that equals some element of b, once per matching pair, in a's
    /// order: a = [1,2,2] and b = [2,5] give [2,2].
    /// </summary>
    public List<int> CompareList(List<int> a, List<int> b)
    {
        List<int> emList = new List<int>();
        for (int i = 0; i < a.Count; i++)
        {
            for (int j = 0; j < b.Count; j++)
            {
                if (a[i] == b[j])
                {
                    emList.Add(a[i]);
                }
            }
        }
        return emList;
    }

    public SoldierModel GetModelData()
    {
        return GetBaseData().GetModelData();
    }

    /// <summary>
    /// Second decimal digit of IsTeam: 23 gives 3. Any nonzero value needs at least two digits for
    /// Substring, and 0 gives 0.
    /// </summary>
    private static int GetTeamPos(int IsTeam)
    {
        int teamPos = 0;
        if (IsTeam != 0)
        {
            teamPos = int.Parse(IsTeam.ToString().Substring(1, 1));
        }
        return teamPos;
    }

    /// <summary>
    /// First decimal digit of IsTeam, compared against TeamMark values; 0 gives 0.
    /// </summary>
    private static int GetTeamMark(int IsTeam)
    {
        int mark = 0;
        if (IsTeam != 0)
        {
            mark = int.Parse(IsTeam.ToString().Substring(0, 1));
        }
        return mark;
    }

    /// <summary>
    /// Shallow copy: the clone shares equipment, skill objects, the family list and the cached base
    /// record with this object.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }

    /// <summary>
    /// Removes this soldier from the game data manager; the object's own fields are left unchanged.
    /// </summary>
    public void Destroy()
    {
        ManagerHelper.GetGameDataManager().RemovePlayerSoldier(this);
    }
}

/// <summary>
/// 阵容加成key
/// </summary>
public class SoldierFamilyInfo
{
    /// <summary>
    /// Number of this family's members found in the soldier's team, set by CalculateFamilyAddition.
    /// Tiers whose Key is at most this value apply.
    /// </summary>
    public int AddNum { get; set; }
    public int FamilyId { get; set; }
    public SoldierFamilyDB BaseData { get; set; }
    public List<SoldierAddInfo> AddInfo { get; set; }
    public SoldierFamilyInfo()
    {
        this.FamilyId = (-1);
        this.AddInfo = null;
    }
}
/// <summary>
/// 附加属性
/// </summary>
public class SoldierAddInfo
{
    /// <summary>
    /// Member count a family tier needs before its AddAttr entries apply; -1 until set.
    /// </summary>
    public int Key { get; set; }
    public List<AttributesInfo> AddAttr { get; set; }

    public SoldierAddInfo()
    {
        this.Key = (-1);
        this.AddAttr = new List<AttributesInfo>();
    }
}
public class AttributesInfo
{
    public AttributesInfo() { }
    public int Id { get; set; }
    public string Prop { get; set; }
    /// <summary>
    /// Kept as text and parsed with float.Parse when applied, so it must be a number with a dot
    /// decimal point, whatever the device's culture.
    /// </summary>
    public string Value { get; set; }

}
/// <summary>
/// 支援玩家
/// </summary>
public class SupportPlayer
{
    public SupportType type;
    public int playerID;
    public int level;
    public int headImage;
    public string nickName;
    public int cost;
    public int surplusTime;
    public int IsHelpReady;
    public int surCurTime;
    public int AArms1;//租借英雄
    public int AArms2;
    public int AArms3;
}
public class Common
{
}
public class ServerList
{
    public int id;				//服务器ID
    public string name;	//服务器名称
    public string ipaddress;	//IP
    public int port;	//端口
}
/// <summary>
/// Wraps a server reply as a status code, an error code and the typed payload.
/// </summary>
public class CommonResult<T>
{
    public CommonResult() { }
    public CommonResult(int code, int errcode, T data)
    {
        this.code = code;
        this.errcode = errcode;
        this.data = data;
    }

    public int code { get; set; }
    public int errcode { get; set; }
    public T data { get; set; }
}
public class AttackData
{
    private AttackEffect AtkEffect;

    /**ID*/
    public int Id { get; set; }
    /**攻击类型*/
    public int AtkType { get; set; }

    /**攻擊範圍(瞄準怪物中心怪物的多大範囲内會受影響;近戰只用於伺服器端)*/
    public int AtkRange { get; set; }
    /**攻击特效*/
    public int AtkEff { get; set; }
    /**受击特效*/
    public int HitEff { get; set; }
    /**攻击次数*/
    public int HitNum { get; set; }
    /**出招音效*/
    public int AtkSound { get; set; }
    /**击中士兵音效*/
    public int ImpactSound { get; set; }
    /**中招音效*/
    public int HitSound { get; set; }
    /**CD*/
    public double CD { get; set; }
    /**伤害系数*/
    public double HurtCoefficient { get; set; }
    /**子弹特效飞行速度*/
    public int FlySpeed { set; get; }
    /**飞行的高度*/
    public int FlyHeight { set; get; }
    /**附带的BuffId*/
    public int BuffId { get; set; }
    /**伤害衰减*/
    public int Weights { get; set; }

    /// <summary>
    /// Looks up the effect by AtkEff on first call and caches it. A null result is not cached, so
    /// the lookup runs again on the next call.
    /// </summary>
    public AttackEffect GetEffectData()
    {
        if (AtkEffect == null)
        {
            AtkEffect = SQLiteDataManager.GetInstance().GetAttackEffectData(AtkEff);
        }
        return AtkEffect;
    }
}
public class AttackEffect
{
    /**特效唯一ID*/
    public int Id { get; set; }
    /**特效类型*/
    public int AnimType { set; get; }
    /**子弹的飞行类型*/
    public int FlyType { set; get; }

    /**特效图片名称*/
    public string AnimName { set; get; }
    /**特效开始第几帧*/
    public int StartNum { set; get; }
    /**特效循环第几帧*/
    public int RunningNum { set; get; }
    /**特效结束第几帧*/
    public int EndNum { set; get; }
    /**方向0顺时针*/
    public int Direction { set; get; }
    //当子弹打到目标身上时小范围的爆炸效果
    public string Boom { set; get; }

    public AttackEffect Clone()
    {
        return (AttackEffect)this.MemberwiseClone();
    }
}

    /// <summary>
    /// BOSS副本
    /// </summary>
public class BossCopies
{
    public BossCopies() { }
    /// <summary>
    /// 索引
    /// </summary>
    public int Id { get; set; }
    /// <summary>
    /// 副本BOSS
    /// </summary>
    public int BossId { get; set; }
    /// <summary>
    /// 副本底图
    /// </summary>
    public int BottomPicture { get; set; }
    /// <summary>
    /// 背景尺寸
    /// </summary>
    public int BgSize { get; set; }
    /// <summary>
    /// 战斗背景
    /// </summary>
    public int FightBg { get; set; }
    /// <summary>
    /// 战斗音乐
    /// </summary>
    public int FightMus { get; set; }
}
public class bossData
{
    public bossData() { }
    public int ItemType { get; set; }

    public int ItemId { get; set; }
    public int ItemNum { get; set; }
}

public class BossReward
{
    List<bossData> m_BossDataList;
    public BossReward() { }
    public int Id { get; set; }
    public int MinRank { get; set; }
    public int MaxRank { get; set; }

    public int ItemT1 { get; set; }
    public int ItemId1 { get; set; }
    public int ItemNum1 { get; set; }

    public int ItemT2 { get; set; }
    public int ItemId2 { get; set; }
    public int ItemNum2 { get; set; }

    public int ItemT3 { get; set; }
    public int ItemId3 { get; set; }
    public int ItemNum3 { get; set; }

    public int ItemT4 { get; set; }
    public int ItemId4 { get; set; }
    public int ItemNum4 { get; set; }

    /// <summary>
    /// On first call, builds four reward entries from the ItemT, ItemId and ItemNum columns: index
    /// 0 holds the first set and index 3 the fourth. An index of 4 or more returns null.
    /// </summary>
    public bossData GetData(int index)
    {
        if (m_BossDataList == null)
        {
            m_BossDataList = new List<bossData>();
            bossData sd = new bossData();
            sd.ItemType = this.ItemT1;
            sd.ItemId = this.ItemId1;
            sd.ItemNum = this.ItemNum1;
            m_BossDataList.Add(sd);
            sd = new bossData();
            sd.ItemType = this.ItemT2;
            sd.ItemId = this.ItemId2;
            sd.ItemNum = this.ItemNum2;
            m_BossDataList.Add(sd);
            sd = new bossData();
            sd.ItemType = this.ItemT3;
            sd.ItemId = this.ItemId3;
            sd.ItemNum = this.ItemNum3;
            m_BossDataList.Add(sd);
            sd = new bossData();
            sd.ItemType = this.ItemT4;
            sd.ItemId = this.ItemId4;
            sd.ItemNum = this.ItemNum4;
            m_BossDataList.Add(sd);
        }
        if (index < m_BossDataList.Count)
        {
            return m_BossDataList[index];
        }
        return null;
    }

    /// <summary>
    /// Empties the list without setting it to null, so GetData does not rebuild it and returns null
    /// for every index afterwards.
    /// </summary>
    public void clearData()
    {
        m_BossDataList.Clear();
    }
}

public class BuffData
{
    /**buffId*/
    public int Id { get; set; }
    /**类型*/
    public int Type { get; set; }
    /**buff名称*/
    public string Name { get; set; }
    /**属性1*/
    public string Attributes1 { get; set; }
    /**上升百分比*/
    public int Percent1 { get; set; }
    /**上升固定值*/
    public int FixedValue1 { get; set; }
    /**属性2*/
    public string Attributes2 { get; set; }
    /**上升百分比*/
    public int Percent2 { get; set; }
    /**上升固定值*/
    public int FixedValue2 { get; set; }
    /**属性3*/
    public string Attributes3 { get; set; }
    /**上升百分比*/
    public int Percent3 { get; set; }
    /**上升固定值*/
    public int FixedValue3 { get; set; }
    /**属性4*/
    public string Attributes4 { get; set; }
    /**上升百分比*/
    public int Percent4 { get; set; }
    /**上升固定值*/
    public int FixedValue4 { get; set; }
    /**属性5*/
    public string Attributes5 { get; set; }
    /**上升百分比*/
    public int Percent5 { get; set; }
    /**上升固定值*/
    public int FixedValue5 { get; set; }
    /**tick间隔*/
    public double Interval { get; set; }
    /**触发次数*/
    public int TouchNum { get; set; }
    /**buff特效*/
    public int EffectId { get; set; }
    /**mount0 角色身上 1单位位置*/
    public int Mount { get; set; }

    /// <summary>
    /// Shallow copy; every field is an int, double or string, so the copy shares no mutable
    /// objects.
    /// </summary>
    public BuffData Clone()
    {
        return (BuffData)this.MemberwiseClone();
    }
    /// <summary>
    /// Returns this same object rather than a separate record.
    /// </summary>
    public BuffData GetBaseData()
    {
        return this;
    }
}

public class BuffEffectData
{
    /**特效唯一ID*/
    public int Id { get; set; }
    /**特效类型*/
    public int AnimType { get; set; }
    /**特效图片名称*/
    public string AnimName { get; set; }
    /**特效开始第几帧*/
    public int StartNum { get; set; }
    /**特效循环第几帧*/
    public int RunningNum { get; set; }
    /**特效结束第几帧*/
    public int EndNum { get; set; }
    /**比例1*/
    public double Scaling1 { get; set; }
    /**比例2*/
    public double Scaling2 { get; set; }
    /**比例3*/
    public double Scaling3 { get; set; }
    /**比例4*/
    public double Scaling4 { get; set; }
    /**比例5*/
    public double Scaling5 { get; set; }
    /**比例6*/
    public double Scaling6 { get; set; }

    public BuffEffectData Clone()
    {
        return (BuffEffectData)this.MemberwiseClone();
    }
    public BuffEffectData GetBaseData()
    {
        return this;
    }
}

	
public class CardShopDB
{
    public int Id { set; get; }
    public int Type { set; get; }
    public int GoodsType { set; get; }
    public string GoodsName { set; get; }
    public int GoodsIcon { set; get; }
    public string Goods { set; get; }
    public int GdsType { set; get; }
    public string Desc { set; get; }
    public int CostType { set; get; }
    public int Cost { set; get; }
}

/// <summary>
/// 完全体升级经验金币
/// </summary>
public class ComUpgradeDB
{
    public int Evolve { set; get; }//进阶等级
    public int Gold { set; get; }//升级金币
}

public class CardShopData
{
    public int Id { set; get; }
    public int ItemType { set; get; }//类型
    public int ItemId { set; get; }//内容
    public int ItemNum { set; get; }//数量
    public int CostType { set; get; }//花费类型
    public int CostNum { set; get; }//花费数量
    public int State { set; get; }//是否购买
    public int Icon {set;get;}//士兵头像
    public string Desc { set; get; }//描述
    public string Name { set; get; }
    public CardShopDB CsDB { set; get; }//抽卡数据
    public static CardShopData Create(NetCardShopData data)
    {
        CardShopData sd = new CardShopData();
        if (sd != null && sd.Init(data))
        {
            return sd;
        }
        return null;
    }
    /// <summary>
    /// Fills a shop entry from server data and from the CardShopDB record with the same Id.
    /// GoodsType 1 takes ItemType from the record and parses ItemId from the Goods text, which must
    /// be an integer. GoodsType 2 uses ItemType 101 with the entry's own Id and icon. Other types
    /// leave ItemType, ItemId and Icon at 0.
    /// </summary>
    public bool Init(NetCardShopData data)
    {
        this.CsDB = ManagerHelper.GetDBDataManager().GetCardDBbyId(data.Id);
        this.Id = data.Id;
        if (data.GoodsType == 1)
        {
            this.ItemType = CsDB.GdsType;
            this.ItemId =int.Parse(data.Goods);
        }
        else if (data.GoodsType == 2)
        {
            this.ItemType = 101;
            this.ItemId =data.Id;
            this.Icon = CsDB.GoodsIcon;
        }
        this.Desc = CsDB.Desc;//描述
        this.Name = CsDB.GoodsName;//名字
        this.CostType = data.CostType;//消耗类型
        this.CostNum = data.Cost;//消耗数量
        this.State = data.State;
        return true;
    }

}
public class NetCardShopDataNew//客户端抽取的士兵数据
{
    public List<NetCardShopData> Goods { set; get; }//士兵数据
    public int NextCostType { set; get; }//下次消耗
    public int CostType { set; get; }//本次消耗货币类型
    public int Cost { set; get; }//本次消耗货币数量
    public int NextCost { set; get; }//下次消耗货币数量
    public int Countdown { set; get; }//下次抽卡倒计时
    public int Gold { set; get; }//金币
    public int Diamond { set; get; }//钻石
}
public class CardShopDataRealy//客户端抽取的士兵数据
{
    public List<CardShopData> goods { set; get; }//士兵数据
    public int nextCostType { set; get; }//下次消耗
    public int costType { set; get; }//本次消耗货币类型
    public int cost { set; get; }//本次消耗货币数量
    public int nextCost { set; get; }//下次消耗货币数量
    public int countdown { set; get; }//下次抽卡倒计时
    public int gold { set; get; }//金币
    public int diamond { set; get; }//钻石
}


public class NetCardBuy
{
    public List<CommonItem> Goods { set; get; }
    public int Id { set; get; }
    public int Gold { set; get; }
    public int Diamond { set; get; }
}
/// <summary>
/// 抽卡购买
/// </summary>
public class CardItemBuy
{
    /// <summary>
    /// Copies the purchase reply field by field; the Goods list is shared with data, not copied.
    /// </summary>
    public CardItemBuy(NetCardBuy data)
    {

        Goods = data.Goods;
        Id = data.Id;
        Gold = data.Gold;
        Diamond = data.Diamond;
    }
    public List<CommonItem> Goods { set; get; }
    public int Id { set; get; }
    public int Gold { set; get; }
    public int Diamond { set; get; }
}
public class NetCardShopData//客户端抽取的士兵,道具数据
{
    public int Id { set; get; }
    public int Type { set; get; }
    public int GoodsType { set; get; }
    public string Goods { set; get; }
    public int CostType { set; get; }
    public int Cost { set; get; }
    public int State { set; get; }
}
