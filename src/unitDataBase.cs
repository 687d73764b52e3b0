/*
 * Serializable unit record: identity and class fields, growth and modifier integers, three
 * ValueSet gauges, four AbilityData blocks plus an aggregate, resist and raid lists, ten equipment
 * slots, battle ranking counters and image file names.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class unitDataBase
{
	/// <summary>
	/// Three integers, all 0 on creation; used for HP, MP and SoulPoint.
	/// </summary>
	[System.Serializable]
	public class ValueSet {
		public int basic;
		public int max;
		public int now;
	}

	[System.Serializable]
	public class AbilityData {
		public int POW;
		public int DEF;
		public int AGI;
		public int TEC;
		public int MND;
		public int SHE;
		/// <summary>
		/// Each AbilityData owns its own HP and MP gauges, separate from the unit's.
		/// </summary>
		public ValueSet HP = new ValueSet();
		public ValueSet MP = new ValueSet();
	}

	[System.Serializable]
	public class EquipData {
		public int id;
		public string name = string.Empty;
		public int color;
		public int socket;
		public int stone;
		public int attribute;
	}

	[System.Serializable]
	public class RankingData {
		public int damageMax;
		public int repairMax;
		public int damageTotal;
		public int repairTotal;
		public int kill;
		public int dead;
		public int resuscitation;
		public int revival;
	}

    public int    id;
    public string name = string.Empty;
    public string job = string.Empty;
	/// <summary>
	/// level is a property, not a field, and Unity's serializer stores public fields only, so Unity
	/// serialization does not save level while it saves the other public fields.
	/// </summary>
	public int level { get; set; } 
	public int jobType;
	public bool changeClass;
	public int tribe;
	public int gender;
	public int partyProper;
	public int exp;
	public int coeff_Lv;
	public int actCount;
	public int hateBasic;
	public int hateWartime;
	public int trapDecrease;
	public int mgType;
	public int mgRate;
	public int mgDecrease;
	public int sgType;
	public int sgRate;
	public int sgDecrease;
    public int state;
	public int skillPoint;

	public int summonID;
	public int employerID;
	public int summonerID;
	
	public int affinity;
	public int addExpRate;
	public int addGoldRate;
	public int addItemRate;

	public ValueSet	SoulPoint = new ValueSet();
	public ValueSet HP = new ValueSet();
	public ValueSet MP = new ValueSet();
	public AbilityData basic = new AbilityData();
	public AbilityData growth = new AbilityData();
	public AbilityData passive = new AbilityData();
	public AbilityData status = new AbilityData();
	
	public List<int> resist = new List<int>();
	public List<int> raid = new List<int>();
	/// <summary>
	/// A new instance holds ten null references because no EquipData objects are created here, so
	/// slots must be filled before their fields are read.
	/// </summary>
	public EquipData[] equip = new EquipData[10];
	public AbilityData aggregate = new AbilityData();

	public RankingData ranking = new RankingData();
	public List<int> killCount = new List<int>();
    public List<string> imageFile = new List<string>();
}
