/*
 * Loads a comma-separated config file into rows of string cells and can refresh it from a server.
 * InitWithFile prefers a copy in the persistent data folder, otherwise reads the bundled file from
 * streaming assets, and registers the instance in a static list. UpdateAllConfigFiles stores a
 * base URL and, for each registered instance, starts a download. The download overwrites the
 * persistent copy, reloads it and notifies the callback. The getters index the loaded rows
 * directly and parse the cell on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;


public class GameConfig{
    private List<string[]> csvData;
    private string m_ConfigFileName;
    private IGameConfigUpdate m_UpdateFinishCallback;

    private static string UpdateURL;
    private static List<GameConfig> s_Instances;

    public void InitWithFile(string fileName, IGameConfigUpdate updateFinishCallback = null) {
        if (s_Instances == null) {
            s_Instances = new List<GameConfig>();
        }
        if (!s_Instances.Contains(this)) s_Instances.Add(this);

        m_ConfigFileName = fileName;
        m_UpdateFinishCallback = updateFinishCallback;
        string[] txtcsvData;
        if (File.Exists(Application.persistentDataPath + "/" + fileName)) {
            txtcsvData = File.ReadAllLines(Application.persistentDataPath + "/" + fileName);
        } else {
            // Streaming assets are read through WWW, and the loop blocks until the request
            // completes.
            WWW txtAsset = new WWW(Application.streamingAssetsPath + "/" + fileName);
            while (!txtAsset.isDone) {

            }
            txtcsvData = txtAsset.text.Split('\n');
        }
        csvData = new List<string[]>();
        for (int i = 0; i < txtcsvData.Length; i++) {
            // Cells are split on every comma with no quote handling, so a cell cannot contain a
            // comma.
            csvData.Add(txtcsvData[i].Split(','));
        }
	}

	public int GetInt(int row, int column) {
		return int.Parse(csvData[row][column]);
	}
	public float GetFloat(int row, int column) {
		return float.Parse(csvData[row][column]);
	}
	public string GetString(int row, int column) {
		return csvData[row][column];
	}
    
    public List<string[]> GetALLCsvData()
    {
        return csvData;
    }

    private void UpdateConfigFile() {
        if (string.IsNullOrEmpty(UpdateURL)) {
            return;
        }

        // GameConfig is not a MonoBehaviour, so the coroutine runs on the GameManager instance.
        GameManager.Instance.StartCoroutine(UpdateFromWww());
    }

    IEnumerator UpdateFromWww()
    {
        WWW www = new WWW(UpdateURL + "/" + m_ConfigFileName);
        yield return www;
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            // Writing to the persistent path makes this reload, and later InitWithFile calls, read
            // the downloaded copy.
            System.IO.File.WriteAllText(Application.persistentDataPath + "/" + m_ConfigFileName, www.text);
            InitWithFile(m_ConfigFileName, m_UpdateFinishCallback);
            if (m_UpdateFinishCallback != null)
            {
                m_UpdateFinishCallback.GameConfigUpdateFinish();
            }
        }
    }

    public static void UpdateAllConfigFiles(string url) {
        UpdateURL = url;
        for (int i = 0; i < s_Instances.Count; i++) {
            s_Instances[i].UpdateConfigFile();
        }
    }
}
