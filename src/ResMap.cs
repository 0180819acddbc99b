/*
 * Keeps a table from file name to a checksum and length, stores it in a binary layout, and
 * compares two tables to find what differs. The layout is a count, then each name followed by its
 * entry, then a trailing 64-bit version. Load adds to whatever the map already holds, so loading a
 * name that is already present throws.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class ResMap
{
    public Int64 Version;
    public Dictionary<string,ResInfo> m_map = new Dictionary<string,ResInfo>();
 	public ResMap()
 	{
 	}
    public Dictionary<string,ResInfo>.Enumerator GetEnumerator()
    {
        return m_map.GetEnumerator();
    }
 	/// <summary>
 	/// Replaces any existing entry, so each name appears at most once.
 	/// </summary>
 	public void Add(string fileName,uint crc,int length)
 	{
        if (m_map.ContainsKey(fileName))
        {
            m_map[fileName] = new ResInfo(crc,length);
        }
        else
        {
 		    m_map.Add(fileName,new ResInfo(crc,length));
        }
 	}
 	public bool Check(string fileName)
 	{
 		if (m_map.ContainsKey(fileName))
 		{
 			return true;
 		}
        return false;
 	}
 	public void Remove(string fileName)
 	{
 		m_map.Remove(fileName);
 	}
 	public void Load(byte[] bytes)
 	{
 		BinaryHelper reader = new BinaryHelper(bytes);
 		int count = reader.ReadInt();
 		for (int i = 0; i < count; i++)
 		{
            string key = reader.ReadString();
 			ResInfo value = new ResInfo();
			value.Read(reader);
            m_map.Add(key,value);
 		}
        // Version is read after all entries, and any exception while reading it sets Version to 0.
        try
        {
            Version = reader.ReadLong();
        }
        catch(Exception)
        {
            Version = 0;
        }
 	}
 	/// <summary>
 	/// A missing file leaves the map unchanged.
 	/// </summary>
 	public void Load(string filePath)
 	{
        if (!File.Exists(filePath))
        {
            return;
        }
 		using (FileStream fs = File.OpenRead(filePath))
        {
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes,0,(int)fs.Length);
            Load(bytes);
        }
 	}
 	public void Save(string filePath)
 	{
        BinaryHelper writer = new BinaryHelper();
        writer.Write(m_map.Count);
        foreach(KeyValuePair<string,ResInfo> pair in m_map)
        {
            writer.Write(pair.Key);
            pair.Value.Write(writer);
        }
        // The version written is the save time in ticks, so saving the same table twice gives
        // different versions.
        writer.Write(DateTime.Now.Ticks);
        using (FileStream fileStream = File.Create(filePath))
        {
            byte[] bytes = writer.GetBytes();
            fileStream.Write(bytes, 0, bytes.Length);
        }
 	}

 	/// <summary>
 	/// Lengths are not compared, and names found only in this map are ignored. Example: this
 	/// {a:1,b:2} and new {a:1,b:3,c:4} give {b:3,c:4}. The result shares ResInfo objects with
 	/// newResMap.
 	/// </summary>
 	public ResMap CheckWith(ResMap newResMap)
 	{
 		ResMap resMap = new ResMap();
        foreach (KeyValuePair<string, ResInfo> pair in newResMap.m_map)
        {
            ResInfo item = null;
            if (m_map.TryGetValue(pair.Key,out item))
            {
                if (pair.Value.crc != item.crc)
                {
                    resMap.m_map.Add(pair.Key,pair.Value);
                }
            }
            else
            {
                resMap.m_map.Add(pair.Key,pair.Value);
            }
        }
        return resMap;
 	}
 	public int Count()
 	{
 		return m_map.Count;
 	}
 	public void Print(string pre)
 	{
        string log = string.Empty;
 		log += m_map.Count + "\n";
        foreach (KeyValuePair<string, ResInfo> pair in m_map)
        {
            log += pre + " " + pair.Key + " crc:"
                + pair.Value.crc + " length:"
                + pair.Value.length + "\n";
        }
        Debug.Log(log);
 	}
}
