using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Makes the save tables on the first start and has the data managers load them. On a later start
/// it adds the columns a newer version brought, through CommonManager.CheckTable.
/// </summary>
public class UserDataInit : SingleClass<UserDataInit>
{
    public static string[] helpColNames = new string[] { "id", "IsAdd" };
    public static string[] helpColTypes = new string[] { "int", "int" };
    public static string[] helpGameDatas = new string[] { "0", "0" };

    /// <summary>
    /// firstUnlocked is the 0-based level that a new save starts unlocked.
    /// </summary>
    public void Init(int firstUnlocked)
    {
        string dbPath = Application.persistentDataPath + "/test.db";
        if (!File.Exists(dbPath))
        {
            SQLiteHelper db = new SQLiteHelper("data source=" + dbPath);
            db.CreateTable("GK", GKDataManager.colNames, GKDataManager.colTypes);
            db.CreateTable("FaillTimes", FaillTimesData.colNames, FaillTimesData.colTypes);
            db.CreateTable("HelpTimes", helpColNames, helpColTypes);
            int levels = SingleClass<GameInit>.Instance.GKNum - 1;
            for (int i = 0; i < levels; i++)
            {
                db.InsertValues("GK", new string[] { i.ToString(), i.ToString(), i == firstUnlocked ? "1" : "0", "0", "0" });
                db.InsertValues("FaillTimes", new string[] { i.ToString(), i.ToString(), "0", "0" });
            }
            db.InsertValues("HelpTimes", helpGameDatas);
            db.CloseConnection();
        }
        else
        {
            CheckTable("GK", GKDataManager.colNames, GKDataManager.colTypes, GKDataManager.gameDatas);
            CheckTable("FaillTimes", FaillTimesData.colNames, FaillTimesData.colTypes, FaillTimesData.gameDatas);
            CheckTable("HelpTimes", helpColNames, helpColTypes, helpGameDatas);
        }
        SingleClass<GKDataManager>.Instance.LoadGameData();
        SingleClass<FaillTimesDataManager>.Instance.LoadGameData();
    }

    /// <summary>
    /// The columns of the table's first row, as CheckTable compares them with the ones the code knows.
    /// </summary>
    void CheckTable(string tableName, string[] colNames, string[] colTypes, string[] gameDatas)
    {
        var dicGameData = new Dictionary<string, object>();
        string[] rows = CommonManager.instance.LoadGameData(tableName);
        if (rows != null)
        {
            string[] sa = rows[0].Split(';');
            for (int i = 0; i < sa.Length - 1; i++)
            {
                string[] saEach = sa[i].Split(',');
                dicGameData[saEach[0]] = saEach[1];
            }
        }
        CommonManager.instance.CheckTable(tableName, dicGameData, colNames, colTypes, gameDatas);
    }
}
