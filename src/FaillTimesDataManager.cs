/// <summary>
/// The FaillTimes table, through FaillTimesData.
/// </summary>
public class FaillTimesDataManager : SingleClass<FaillTimesDataManager>
{
    private FaillTimesData m_data;

    public void LoadGameData()
    {
        m_data = new FaillTimesData();
        m_data.LoadGameData();
    }

    /// <summary>
    /// The oTimes of the level, 0 when it has no row.
    /// </summary>
    public int getoTimesByGkId(int gkid)
    {
        if (m_data == null) LoadGameData();
        foreach (FaillTimesData row in m_data.FaillTimesDatasList)
        {
            if (row.Gkid == gkid) return row.oTimes;
        }
        return 0;
    }
}
