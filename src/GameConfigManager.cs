/*
 * Picks a random gacha reward by weight from one of two CSV tables. Each RandomGachaData call
 * selects the file from the GType and builds a fresh GameConfig for it. It then parses the rows
 * into GachaData while summing the weights, and draws a weighted random entry. The lazily created
 * singleton also receives the config's update-finished callback and logs it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameConfigManager : IGameConfigUpdate
{
	private static GameConfigManager _Instance;
	private GameConfig m_gameConfig;
	public static GameConfigManager Instance
	{
		get
		{
			if (_Instance == null)
			{
				_Instance = new GameConfigManager();
			}
			return _Instance;
		}
	}

	private string m_gachaConfigName = "GachaConfig.csv";
	private List<GachaData> m_GachaData = new List<GachaData>();
	public List<GachaData> GachaData => m_GachaData;

	private void InitDate(GType gType)
	{
		switch (gType)
		{
			case GType.MenuAdRward:
				m_gachaConfigName = "GachaConfig.csv";
				break;
			case GType.overAdRward:
				m_gachaConfigName = "GachaOverADConfig.csv";
				break;
			// Any other value keeps whichever file name was set last.
			default:
				break;
		}
		if (m_gameConfig!=null)
		{
            m_gameConfig = null;
		}
		m_gameConfig = new GameConfig();
		m_gameConfig.InitWithFile(m_gachaConfigName, this);
		GetData();
	}


	public void GameConfigUpdateFinish() {
		NGUIDebug.Log("Update config from url finish");
	}

	private void GetData()
	{
		List<string[]> dataList = m_gameConfig.GetALLCsvData();
		m_GachaData = new List<GachaData>();

            m_weightGachaSum = 0;

		// Row 0 is skipped as the header, and reading stops at the first row whose first cell is
		// empty. For rows header, A with weight 3, B with weight 2, then a blank line, the list
		// holds A and B and the sum is 5.
		for (int i = 1; i < dataList.Count; i++) {
			if (string.IsNullOrEmpty(dataList[i][0])) return;
			GachaData data = new GachaData(dataList[i]);
            m_GachaData.Add(data);
            m_weightGachaSum += data.Weight;
		}
	}

    private int m_weightGachaSum;
	public int WeightGachaSum => m_weightGachaSum;

    public GachaData RandomGachaData(GType gType)
    {
        // Reloading here means every draw reads the file as it is now, including a copy downloaded
        // by a config update.
        InitDate(gType);
        return RandomForWeight(WeightGachaSum, GachaData );
    }
    
    private GachaData RandomForWeight(int _weightSum, List<GachaData> _gachaData)
    {
        // The int Range excludes its upper bound, so random is in 0..sum-1. With weights 3,2: values
        // 0–2 pick the first and 3–4 pick the second; a zero weight is never picked.
        int random = UnityEngine.Random.Range(0, _weightSum);
        for (int i = 0; i < _gachaData.Count; i++)
        {
            if (random < _gachaData[i].Weight)
            {
                return _gachaData[i];
            }
            else
            {
                random -= _gachaData[i].Weight;
            }
        }
        // Reached only when the list is empty or every weight is 0.
        return null;
    }

	private void OnGUI() {

	}

	public enum GType
	{
		MenuAdRward = 0,
		overAdRward,
	}
}
