/*
 * Models gacha buffs whose constructors parse the type and prepare a Buff_Item display. ActiveBuff
 * stores the expiry, type and value as one slot in GameDataManager, and the static queries and
 * Buff_Item.CalculateBuff read that slot. BuffCurrency instead adds its gold at once and stores
 * nothing. BuffLife shows the heart and BuffScore shows "+N".
 */
using UnityEngine;
using System;
	
public class BuffBase
{
    public GachaData data;
    public BuffType type;
    public Buff_Item buff_Item;
    public DateTime expiration_time;

    //构造函数
    public BuffBase(GachaData data, Buff_Item buff_Item)
    {
        this.data = data;
        // Parses the type the same way as Buff_Item.Init, so an unknown type string throws here.
        type = (BuffType)Enum.Parse(typeof(BuffType), data.Type.ToUpperInvariant());
        buff_Item.Init(data);
    }

    //加成
    public virtual void ActiveBuff()
    {
        //获取buff过期时间
        expiration_time = DateTime.Now.AddSeconds(data.BuffTime);
        //保存当前buff类型
        this.Save();
        //更新UI
        UITopWeiget.Instance.UpdateBuffUI(this);
    }

    /// <summary>
    /// There is one slot, so a later activation overwrites the type, expiry and value of the
    /// earlier one.
    /// </summary>
    void Save()
    {
        //保存当前buff类型
        GameDataManager.ActiveBuffType = type;
        //保存当前过期时间
        GameDataManager.BuffExpirationTime = expiration_time;
        //保存当前value
        GameDataManager.ActiveBuffValue = data.RewardAmount;
    }

    //是否有生命加成buff
    public static bool IsLifeBuffActive()
    {
        //获取当前buff类型
        if (GameDataManager.ActiveBuffType == BuffType.RELIVE)
        {
            //判断过期时间 
            if (DateTime.Now.CompareTo(GameDataManager.BuffExpirationTime) <= 0)
                return true;
        }
        // Returns false when the stored type differs or the expiry has passed. At exactly the
        // expiry, <= 0 still counts the buff as active.
        return false;
    }

    //是否是积分加成buff
    public static bool IsScoreBuffActive()
    {
        //获取当前buff类型
        if (GameDataManager.ActiveBuffType == BuffType.SCORE)
        {
            //判断过期时间 
            if (DateTime.Now.CompareTo(GameDataManager.BuffExpirationTime) <= 0)
                return true;
        }
        return false;
    }

    //获取有效时间内的buff
    public static BuffType GetValidityBuff()
    {
        //判断过期时间 
        if (DateTime.Now.CompareTo(GameDataManager.BuffExpirationTime) <= 0)
        {
            return GameDataManager.ActiveBuffType;
        }
        // Past the expiry the stored type is ignored, and NONE is returned.
        return BuffType.NONE;
    }
}

//金币类型
public class BuffCurrency : BuffBase
{
    public int GoldAddition;
    public BuffCurrency(GachaData data, Buff_Item buff_Item)
        : base(data, buff_Item)
    {
        // The cast drops any fraction of RewardAmount, so 12.9 becomes 12.
        GoldAddition = (int)data.RewardAmount;
        buff_Item.goldNum.text = GoldAddition.ToString();
        // This must be set before the item is enabled, because OnEnable reads it to build the
        // count-up tween.
        buff_Item.tempGoldNum = GoldAddition;
    }

    public override void ActiveBuff()
    {
        // Only the gold and the UI change. No expiry is stored, so this buff never occupies the
        // timed slot.
        GameDataManager.AddGolds(GoldAddition);
        UITopWeiget.Instance.UpdateBuffUI(this);
    }
}

//生命类型
public class BuffLife : BuffBase
{
    public BuffLife(GachaData data, Buff_Item buff_Item)
        : base(data, buff_Item)
    {
        buff_Item.SetState(false);
    }
}

//积分类型
public class BuffScore : BuffBase
{
    public float ScoreAddition;
    string templet = "+{0}";
    public BuffScore(GachaData data, Buff_Item buff_Item)
        : base(data, buff_Item)
    {
        ScoreAddition = data.RewardAmount;
        // A reward of 5 shows as "+5".
        buff_Item.num.text = String.Format(templet, ScoreAddition);
        buff_Item.SetState(true);
    }
}
