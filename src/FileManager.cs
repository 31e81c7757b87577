/*
 * Reads, writes and deletes UTF-8 text files under Application.persistentDataPath, logging any
 * exception instead of throwing it. A missing file and a failed read both return an empty string,
 * and WriteFile reports failure only through its false return.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

public class FileManager
{
	/// <summary>
	/// 写文件
	/// </summary>
	/// <param name="FileName">文件目录:文件路径+文件名</param>
    public static bool WriteFile(string FileName, string Text)
    {
        // File.Create makes a new file or truncates an existing one, so each call replaces the
        // whole content; any exception, such as a missing directory in FileName, is logged and
        // returns false.
        try
        {
            //创建文件流
            using (FileStream fileWrite = File.Create(Application.persistentDataPath + "//" + FileName))
            {
				//创建写入流
                using (StreamWriter writeText = new StreamWriter(fileWrite, Encoding.UTF8))
                {
					//写入
                    writeText.Write(Text);
					writeText.Flush();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            return false;
        }
        return true;
    }

    /// <summary>
    /// 读取文件
    /// </summary>
    /// <param name="FileName">文件目录:文件路径+文件名</param>
    public static string ReadFile(string FileName)
    {
		string FilePath = Application.persistentDataPath + "//" + FileName;
		//文件不存在
		if (!File.Exists(FilePath))
		{
			// A missing file gives the same empty string as an empty file or a failed read.
			return string.Empty;
		}
		string Text = string.Empty;
		try
		{
			//打开文件
            using (FileStream fileRead = File.Open(FilePath, FileMode.Open, FileAccess.Read))
            {
				//创建读取流
                using (StreamReader readText = new StreamReader(fileRead,Encoding.UTF8))
                {
					//读取
                    Text = readText.ReadToEnd();
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
            return string.Empty;
        }
        return Text;
    }

	/// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="FileName">文件目录:文件路径+文件名</param>
    public static void DeleteFile(string FileName)
    {
		string FilePath = Application.persistentDataPath + "/" + FileName;
		//文件不存在
		if (!File.Exists(FilePath))
		{
			// Deleting a missing file does nothing, and delete errors are only logged.
			return;
		}
		try
		{
			//删除
            File.Delete(FilePath);
        }
        catch (Exception e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
