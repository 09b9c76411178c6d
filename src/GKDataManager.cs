using System.Collections.Generic;

/// <summary>
/// One row of the GK table: a level by its 0-based place, unlocked or not, best score and stars.
/// </summary>
public class GKData
{
    public int m_id;
    public int m_gkid;
    public int m_unLock;
    public int m_score;
    public int m_startNum;
}

/// <summary>
/// The GK table, loaded as FaillTimesData loads its rows. Reads go to the table, so an unlock
/// written by other code is seen at once; each write reloads GkDatasList.
/// </summary>
public class GKDataManager : SingleClass<GKDataManager>
{
    public string tableName = "GK";

    public static string[] colNames = new string[] { "id", "gkid", "unLock", "score", "startNum" };
    public static string[] colTypes = new string[] { "int", "int", "int", "int", "int" };
    public static string[] gameDatas = new string[] { "0", "0", "0", "0", "0" };

    List<GKData> m_gkDatasList = new List<GKData>();
    public List<GKData> GkDatasList
    {
        get { return m_gkDatasList; }
    }

    public void LoadGameData()
    {
        m_gkDatasList = new List<GKData>();
        foreach (var str in CommonManager.instance.LoadGameData(tableName))
        {
            string[] pairs = str.Split(';');
            var dicGameData = new Dictionary<string, object>();
            for (int i = 0; i < pairs.Length - 1; i++)
            {
                string[] pair = pairs[i].Split(',');
                dicGameData.Add(pair[0], pair[1]);
            }
            GKData tempData = new GKData();
            tempData.m_id = DictionryUtils.GetInt(dicGameData, "id", 0);
            tempData.m_gkid = DictionryUtils.GetInt(dicGameData, "gkid", 0);
            tempData.m_unLock = DictionryUtils.GetInt(dicGameData, "unLock", 0);
            tempData.m_score = DictionryUtils.GetInt(dicGameData, "score", 0);
            tempData.m_startNum = DictionryUtils.GetInt(dicGameData, "startNum", 0);
            m_gkDatasList.Add(tempData);
        }
    }

    int GetInt(string colName, int gkid)
    {
        return SingleClass<SqliteMgr>.Instance.SelectInt(tableName, new string[] { colName }, new string[] { "gkid" }, new string[] { "=" }, new string[] { gkid.ToString() });
    }

    void SetInt(string colName, int gkid, int value)
    {
        SingleClass<SqliteMgr>.Instance.Update(tableName, new string[] { colName }, new string[] { value.ToString() }, "gkid", "=", gkid.ToString());
        LoadGameData();
    }

    /// <summary>
    /// 1 when unlocked, 0 when locked, -1 for no such level.
    /// </summary>
    public int getUnLockByGkId(int gkid) { return GetInt("unLock", gkid); }
    public int getScoreByGkId(int gkid) { return GetInt("score", gkid); }
    public void UpdateUnlock(int gkid, int unLock) { SetInt("unLock", gkid, unLock); }
    public void UpdateScoreByGkId(int gkid, int score) { SetInt("score", gkid, score); }
    public void UpdateSartNumByGkId(int gkid, int startNum) { SetInt("startNum", gkid, startNum); }
}
