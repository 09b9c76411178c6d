/*
 * A single lazily created instance reads and changes SQLite tables through SqliteMgr. LoadGameData
 * gets a whole table as one string and splits it into lines. CheckTable compares stored column
 * values against the expected column names. When the counts differ, it adds each missing column
 * with Alter and fills it through UpdateStringField. The Update*Field methods build UPDATE
 * statements with no WHERE clause, so the value is written to every row of the table.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;


public class CommonManager
{
     private static CommonManager m_instance;

    public static CommonManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CommonManager();
            }
            return m_instance;
        }
    }

     private Dictionary<string, object> dicGameData = null;

     private List<object> list = new List<object>();

 
    public String[] LoadGameData(string tableName)
    {
        string gameData = SingleClass<SqliteMgr>.Instance.SelectStringAll(tableName);
        if (string.IsNullOrEmpty(gameData))
        {
            Debug.LogError(tableName + " should not be null");
            return null;
        }
        // Each newline starts a new element, and a trailing newline leaves a final empty string.
        string[] gameDatas = gameData.Split('\n');
        return gameDatas;
    }

    public void CheckTable(string tableName, Dictionary<string, object> dicGameData, string[] colNames, string[] colTypes, string[] gameDatas)
    {
        if (dicGameData == null || dicGameData.Count == 0)
        {
            Debug.LogError("dicGameData was empty");
            return;
        }
        // The three arrays are read by shared index: colNames[i], colTypes[i] and gameDatas[i]
        // describe one column.
        if (colNames.Length != colTypes.Length || colNames.Length != gameDatas.Length)
        {
            Debug.LogError("colNames should mapping colTypes and gameDatas");
            return;
        }
        //核对可存列表数量是否一致
        if (dicGameData.Count == colNames.Length)
        {
            // An equal count is taken as a match without comparing the names.
            Debug.Log(tableName + " macth. every things run perfect.");
            return;
        }

        //开始针对差量数据之中新增列名
        for (int i = 0; i < colNames.Length; i++)
        {
            // For example, with 3 stored keys and 4 column names, only the absent name is altered
            // in, and it gets its gameDatas entry as its value.
            if (!dicGameData.ContainsKey(colNames[i]))
            {
                Debug.Log("[Alter][colName]" + colNames[i] + "[colType]" + colTypes[i]);
                SingleClass<SqliteMgr>.Instance.Alter(tableName, colNames[i],colTypes[i]);
                UpdateStringField(tableName, colNames[i], gameDatas[i]);
            }
        }
        string gameData = SingleClass<SqliteMgr>.Instance.SelectStringAll(tableName);
        String[] gameDataValues = gameData.Split(';');
        Debug.Log("[Alter GameDataValue]: " + gameData);
    }

    public void UpdateStringField(string tableName, string fieldName, string value)
    {
        // Single quotes are doubled so the value stays inside the SQL literal, e.g. it's becomes
        // it''s.
        string safeValue = value == null ? null : value.Replace("'", "''");
        string updateStr = string.Format("update " + tableName + " set {0} = '{1}'", fieldName, safeValue);
        SingleClass<SqliteMgr>.Instance.UpdeatWhithSql(updateStr);
    }
    public void UpdateIntField(string tableName,string fieldName,int value)
    {
        string updateStr = string.Format("update " + tableName + " set {0} = {1}", fieldName, value);
        SingleClass<SqliteMgr>.Instance.UpdeatWhithSql(updateStr);
    }

    public void UpdateFloatField(string tableName, string fieldName, float value)
    {
        // InvariantCulture keeps a dot as the decimal separator, e.g. 1.5 rather than 1,5.
        string updateStr = string.Format("update " + tableName + " set {0} = {1}", fieldName, value.ToString(CultureInfo.InvariantCulture));
        SingleClass<SqliteMgr>.Instance.UpdeatWhithSql(updateStr);
    }
}
