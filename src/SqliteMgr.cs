/*
 * Wraps SQLiteHelper calls against test.db in the persistent data path. Each method opens a new
 * helper, runs a single query or command, and closes the connection before returning. The callers
 * supply either raw SQL or table, column, operator and value arrays.
 */
using UnityEngine;
using System.Text;

public class SqliteMgr : SingleClass<SqliteMgr>
{
    //数据库位置
    private string connectionString = "data source=" + Application.persistentDataPath + "/test.db";
    //添加passwords
    public void AddPasswords()
    {
    }

    public int SelectWhithSql(string sql,string key)
    {
        // Returns -1 when the query yields no row.
        int value = -1;
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        var mReader = sqlh.SelectWhitchSql(sql);
        // Only the first row is read, and any further rows are ignored.
        if (mReader.Read())
        {
            value = mReader.GetInt32(mReader.GetOrdinal(key));
        }
        sqlh.CloseConnection();
        return value;
    }

    public void UpdeatWhithSql(string sql)
    {
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        sqlh.UpdateWhitchSql(sql);
        sqlh.CloseConnection();
    }

    public void InsertWhithSql(string sql)
    {
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        sqlh.InsertWhichSql(sql);
        sqlh.CloseConnection();
    }

    /// <summary>
    /// 查单个string类型
    /// </summary>
    public string SelectString(string tableName, string[] items, string[] colNames, string[] operations, string[] colValues)
    {
        // Returns an empty string when there is no row. Only the column named items[0] is read.
        string value = "";
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        var mReader = sqlh.ReadTable(tableName, items, colNames, operations, colValues);
        if (mReader.Read())
        {
            value = mReader.GetString(mReader.GetOrdinal(items[0]));
        }
        sqlh.CloseConnection();
        return value;
    }
    /// <summary>
    /// 查单个int类型
    /// </summary>
    public int SelectInt(string tableName, string[] items, string[] colNames, string[] operations, string[] colValues)
    {
        int value = -1;
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        var mReader = sqlh.ReadTable(tableName, items, colNames, operations, colValues);
        if (mReader.Read())
        {
            value = mReader.GetInt32(mReader.GetOrdinal(items[0]));
        }
        sqlh.CloseConnection();
        return value;
    }
    /// <summary>
    /// 修改
    /// </summary>
    public void Update(string tableName, string[] colNames, string[] colValues, string key, string operations, string value)
    {
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        sqlh.UpdateValues(tableName, colNames, colValues, key, operations, value);
        sqlh.CloseConnection();
    }

    /// <summary>
    /// 插入
    /// </summary>
    public void Insert(string tableName, string[] values)
    {
        SQLiteHelper sqlh = new SQLiteHelper(connectionString);
        sqlh.InsertValues(tableName, values);
        sqlh.CloseConnection();
    }

    /// <summary>
    /// 全部查询输出string格式数据用于app解析
    /// </summary>
    public string SelectStringAll(string tableName)
    {
        //全部查询
        string str = "";
        SQLiteHelper db = new SQLiteHelper(connectionString);

        var mReader = db.ReadFullTable(tableName);
        StringBuilder sb = new StringBuilder();
        while (mReader.Read())
        {
            for (int i = 0; i < mReader.FieldCount; i++)
            {
                // Each column becomes "name,value;" and each row ends with CRLF. For example, a
                // row with id 1 and name a gives "id,1;name,a;\r\n".
                sb.AppendFormat("{0},{1};", mReader.GetName(i), mReader[i]);
            }
            sb.Append("\r\n");
        }
        db.CloseConnection();
        str = sb.ToString();
        if (str.Length > 0)
        {
            // Cuts off the last row's trailing "\r\n", which is the two characters removed here.
            str = str.Substring(0, str.Length - 2);
        }

        Debug.Log("[tableName]" + tableName + " : " + str);
        return str;
    }


    /// <summary>
    /// 表添加列
    /// </summary>
    /// <param name="tableName"></param>
    /// <param name="colValue"></param>
    /// <param name="colType"></param>
    public void Alter(string tableName,string colValue,string colType)
    {
        SQLiteHelper db = new SQLiteHelper(connectionString);
        // Adds a column named colValue with type colType to the table.
        db.AlterValues(tableName, colValue, colType);
        db.CloseConnection();
    }
}
