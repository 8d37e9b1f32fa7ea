/*
 * Loads semicolon-separated text tables from Resources into static per-type dictionaries keyed by
 * each row's first field, and serves typed lookups from them. DATA<T> holds one dictionary per row
 * type, and each TABLE subclass parses its own row in its Load override. SysTable.Load must run
 * before any lookup, because it creates and fills every dictionary. The loaded flag makes later
 * calls to it return at once.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;


public class SysTable
{
	public static bool loaded = false;

	public class TABLE
	{
		public string ID = string.Empty;
		public virtual void Load(string[] values) { }
	}
	
	public static Dictionary<string, T> Datas<T>() where T : TABLE,new()
	{
		return DATA<T>.mDatas;
	}
	
	public static T Get<T>(string id) where T : TABLE,new()
	{
		return DATA<T>.Get(id) as T;
	}
	
	public static T TryGet<T>(string id) where T : TABLE,new()
	{	
		return DATA<T>.TryGet(id) as T;
	}
	
	public static int Count<T>() where T : TABLE,new()
	{
		return DATA<T>.Count();
	}

    /// <summary>
    /// The level id becomes a string key. The result is null when the level has no talk rows, the
    /// mode is absent, or the index is past the end.
    /// </summary>
    public static LevelData.Say GetLevelTalk(int _levelid ,int _modeid,int _index)
    {
        LevelTeachTalkConf da = SysTable.Get<LevelTeachTalkConf>(string.Empty + _levelid);
        if (da!=null)
        {
            return da.GetTalk(_modeid, _index);
        }
        return null;
    }

    public static int GetLevelTalkCount(int _levelid, int _modeid)
    {
        LevelTeachTalkConf da = SysTable.Get<LevelTeachTalkConf>(string.Empty + _levelid);
        if (da != null)
        {
            if (da.talks.ContainsKey(_modeid))
            {
                return da.talks[_modeid].list.Count;
            }else
            {
                return 0;
            }

        }
        return 0;
    }
	
	/// <summary>
	/// mDatas is static per closed generic type, so DATA&lt;vipconf&gt; and DATA&lt;TeachConf&gt;
	/// each keep a separate dictionary.
	/// </summary>
	public class DATA<T> where T : TABLE,new()
	{
		public static Dictionary<string, T> mDatas = null;
		public static void Load()
		{
			mDatas.Clear();

			// For a nested type with no namespace the name reads SysTable+vipconf. Dropping the
			// first nine characters, the length of SysTable+, leaves vipconf, so the file loaded
			// is config/vipconf.
			string config_filename = typeof(T).ToString();
			config_filename = config_filename.Remove(0, 9);

			TextAsset config_file = Resources.Load("config/"+config_filename, typeof(TextAsset)) as TextAsset;
			MemoryStream stream = new MemoryStream(config_file.bytes); //将配置抓成流
			StreamReader sr = new StreamReader(stream); //转化为string格式
			string cf_content = sr.ReadToEnd();
			
			StringReader config_sr = new StringReader(cf_content); //遍历数据内容
			string line=null;
			while ((line=config_sr.ReadLine())!=null)
			{
				// Blank lines are skipped, and so are rows whose first field is //.
				line = line.Trim();

				if (line == string.Empty)
				{
					continue;
				}

				T cur_data = null;

				Debug.Log(line);

				string[] data = line.Split(new char[]{';'});
				string id = data[0];

				if (id.Equals("//"))
				{
					continue;
				}

				// A repeated id hands the row to the object already stored. This lets
				// vipPowerText, TeachConf and LevelTeachTalkConf collect several rows under one
				// id.
				if (mDatas.ContainsKey(id))
				{
					cur_data = mDatas[id];
					cur_data.Load(data);
				}
				else
				{
					cur_data = new T();
					cur_data.Load(data);
					mDatas.Add(id, cur_data);
				}
			}
		}
		
		public static T Get(string id)
		{
			if (!mDatas.ContainsKey(id)) return null;
			return mDatas[id];
		}
		
		public static T TryGet(string id)
		{
			T data;
			mDatas.TryGetValue(id, out data);
			return data;
		}
		
		public static int Count()
		{
			return mDatas.Count;
		}
	}



	//VipData
	//vip数据配置
	public class vipconf:TABLE
	{
		//vip档次  对应消耗的钻石总数
		public int diamondsum;
		//赠送体力次数
		public int staminacount;
		//商店会员存储点
		public int goldpoint;
		//扫荡礼包值    
		public string gift;
		//扫荡礼包值    
		public int saodanggift;

		public Dictionary<string, float> powers = new Dictionary<string , float>();
		
		public override void Load(string[] values)
		{
			ID	=values[ 0];
			diamondsum		    =int.Parse(values[ 1]);
			staminacount		=int.Parse(values[ 2]);
            goldpoint           = int.Parse(values[3]);
            saodanggift			=int.Parse(values[ 4]);
			// The power pairs sit in fields 5 to 24: a=0 reads fields 5 and 6, and a=9 reads
			// fields 23 and 24. A key of -1 marks an empty slot. A row therefore needs at least 26
			// fields, with the gift text in field 25.
			for( int a=0;a<10;a++)
			{
				if (values[5 + a*2]!="-1")
				{
					powers.Add(values[5+a*2], float.Parse(values[6+a*2]));
				}
			}
            gift				=values[ 25];
		}
		
	}

	
	//获得会员提示信息
	public class vipPowerText:TABLE
	{
		/// <summary>
		/// These are parallel lists: each row adds one text and its icon id at the same index.
		/// </summary>
		public List<string> mTexts = new List<string>();
		public List<string> mIconids = new List<string>();

		public override void Load(string[] values)
		{
			ID	= values[0];
			mTexts.Add(values[1]);
			mIconids.Add(values[2]);
		}
	}
	//TeachConf
	public class TeachConf:TABLE{
		public List<TeachInfo> mTeaches = new List<TeachInfo>();
		
		public override void Load(string[] values)
		{
			ID	= values[0];
			TeachInfo info = new TeachInfo(values);
			mTeaches.Add(info);
		}
	}

    public class LevelTeachTalkList
    {
        public List<LevelData.Say> list = new List<LevelData.Say>();

    }

    public class LevelTeachTalkConf : TABLE
    {
        public Dictionary<int,LevelTeachTalkList> talks = new Dictionary<int,LevelTeachTalkList>();

        /// <summary>
        /// Field 1 is the mode id. Rows are grouped by mode in file order, and the whole row is
        /// handed to LevelData.Say.
        /// </summary>
        public override void Load(string[] values)
        {
            ID = values[0];

            int _modeId = int.Parse(values[1]);

            if (!talks.ContainsKey(_modeId))
            {
                talks.Add(_modeId, new LevelTeachTalkList());
            }
            
            talks[_modeId].list.Add(new LevelData.Say(values));




        }

        /// <summary>
        /// Returns null for an unknown mode or for an index at or past the end of that mode's list.
        /// </summary>
        public LevelData.Say GetTalk(int modeid,int talkindex)
        {
            if (talks.ContainsKey(modeid))
            {
                if (talks[modeid].list.Count <= talkindex)
                {
                    return null;
                }else
                {
                    return talks[modeid].list[talkindex];
                }

            }else
            {
                return null;
            }

        }
    }



	
	/// <summary>
	/// Always returns an empty string. Each table gets a new dictionary just before its Load,
	/// because mDatas starts out null and DATA&lt;T&gt;.Load clears it first.
	/// </summary>
	public static string Load()
	{
		string errinfo = string.Empty;
		if (loaded)
		{
			return errinfo;
		}
		
		//VipData
		DATA<vipconf>.mDatas = new Dictionary<string, vipconf>();
		DATA<vipconf>.Load();
		//获得会员提示信息
		DATA<vipPowerText>.mDatas = new Dictionary<string, vipPowerText>();
		DATA<vipPowerText>.Load();
		
		//TeachConf
		DATA<TeachConf>.mDatas = new Dictionary<string, TeachConf>();
		DATA<TeachConf>.Load();

        DATA<LevelTeachTalkConf>.mDatas = new Dictionary<string, LevelTeachTalkConf>();
        DATA<LevelTeachTalkConf>.Load();
		loaded = true;
		return errinfo;
	}
}
