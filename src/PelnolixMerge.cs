/*
 * Reads two CSV tables through the SDDataManager singleton, joins their rows on the Key column,
 * and writes the result to MergedFile.txt under persistentDataPath. Each output row takes its
 * first six columns from a row of table "a" and its Russian column from the first matching row of
 * table "b".
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System;


public class PelnolixMerge : MonoBehaviour
{
	// Use this for initialization
	void Start () {
	}

	public void merge()
    {
        SaveCSV();
    }

    public void SaveCSV()
    {
        // Pelnolix merge translation
        List<Dictionary<string, string>> dictFile1 = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("a");
        List<Dictionary<string, string>> dictFile2 = PersistentSingleton<SDDataManager>.Instance.ReadFromCSV("b");
        string path = System.IO.Path.Combine(Application.persistentDataPath, "MergedFile.txt");
        FileInfo fileInfo = new FileInfo(path);
        if (!fileInfo.Directory.Exists)
        {
            fileInfo.Directory.Create();
        }
        // FileMode.Create replaces any earlier merged file instead of appending to it.
        FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write);
        StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);

        // Write Data
        string strLineData = "Key,Type,Desc,English,Chinese (Simplified),Chinese (Traditional),Russian";
        sw.WriteLine(strLineData);
        // One line is written per row of table "a", so a row with no matching key in "b" becomes
        // an empty line.
        for (int i = 0; i < dictFile1.Count; i++)
        {
            strLineData = string.Empty;
            Dictionary<string, string> data_1 = dictFile1[i];
            for (int j = 0; j < dictFile2.Count; j++)
            {
                Dictionary<string, string> data_2 = dictFile2[j];
                if (data_1["Key"] == data_2["Key"]) // same key
                {
                    //insert it to result file
                    strLineData += data_1["Key"] + "," + data_1["Type"] + "," + data_1["Desc"] + "," + data_1["English"] + "," +
                        data_1["Chinese (Simplified)"] + "," + data_1["Chinese (Traditional)"] + ",";
                    // A null Russian value or one that is a lone quote leaves the last column
                    // blank, but the trailing comma is still written.
                    if (data_2["Russian"] != null && data_2["Russian"] != "\"")
                    {
                        strLineData += data_2["Russian"];
                        
                        Debug.Log("Pelnolix==" + data_2["Russian"] + "==");
                    }
                    else
                    {
                        Debug.Log("Pelnolix!!!" + data_2["Russian"] + "!!!");
                    }
                    // Stops at the first matching key, so later duplicates in "b" are ignored.
                    break;
                }
            }
            sw.WriteLine(strLineData);
        }
        // Closing the writer first flushes its buffered text into the stream.
        sw.Close();
        fs.Close();
        Debug.Log("CSV文件保存成功！");
    }
}
