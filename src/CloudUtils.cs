/*
 * Serializes string-keyed values into one byte buffer and parses it back, with optional gzip.
 * GetData writes each entry as an int key length, the key one byte per char, an int value length,
 * then the bytes the value fills in. SetData reverses this into maps of value offset and value
 * length per key, then passes them with the unzipped buffer to a callback. Ints use BitConverter's
 * machine byte order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CloudUtils
{
	/// <summary>
	/// Matches FillPpt: a 4-byte int followed by an 8-byte long.
	/// </summary>
	public const int TransactionLength = 12;
	public interface DataFiller{
		int length();
		void fill (byte[] datas, int index);
	}

	/// <summary>
	/// Returns the index just past the written bytes, so calls can be chained. The caller must
	/// leave room.
	/// </summary>
	public static int FillInt (int val,byte[] data,int index){
		byte[] bytes = BitConverter.GetBytes(val);
		foreach (byte b in bytes) {
			data[index++] = b;
		}
		return index;
	}

	public static int FillLong (long val,byte[] data,int index){
		byte[] bytes = BitConverter.GetBytes(val);
		foreach (byte b in bytes) {
			data[index++] = b;
		}
		return index;
	}

	public static int FillPpt (PlayerPreferenceTransaction ppt,byte[] data,int index){
		index = FillInt (ppt.val,data,index);
		return FillLong (ppt.spent,data,index);
	}

	public static int GetTransactionVal (byte[] b,int index){
		return BitConverter.ToInt32(b,index);
	}
	public static long GetTransactionSpent (byte[] b,int index){
		// Reads the long that follows the 4-byte val written by FillPpt.
		return BitConverter.ToInt64(b,index+4);
	}

	public static byte[] zip (bool zipCompression, byte[] datas)
	{
		if(!zipCompression)return datas;
		byte[] data = Ionic.Zlib.GZipStream.CompressBuffer(datas);
		Debug.Log ("datas size : " + datas.Length + " CompressBuffer : " + data.Length);
		return data;
	}

	public static byte[] unzip (bool zipCompression, byte[] datas)
	{
		if(!zipCompression)return datas;
		byte[] data = Ionic.Zlib.GZipStream.UncompressBuffer(datas);
		Debug.Log ("datas size : " + datas.Length + " UncompressBuffer : " + data.Length);
		return data;
	}

	public static int dataLength<T>(Dictionary<string,T> datas) where T : CloudUtils.DataFiller
	{
		int length = 0;
		foreach(KeyValuePair<string,T> kvp in datas)
		{
			// The 8 covers the two int length prefixes. The key counts one byte per char: key "ab"
			// with a 12-byte value needs 22 bytes.
			length += kvp.Value.length() + 8 + kvp.Key.Length;
		}
		return length;
	}
	
	public static byte[] GetData<T>(bool zipCompression,bool debug, Dictionary<string,T> datas) where T : CloudUtils.DataFiller
	{
		int length = dataLength<T>(datas);
		
		
		byte[] full = new byte[length];
		int index = 0;
		foreach(KeyValuePair<string,T> kvp in datas)
		{
			index = CloudUtils.FillInt (kvp.Key.Length,full,index);
			for(int i = 0 ; i < kvp.Key.Length ; i++){
				// Each char keeps only its low byte, so chars above 255 do not survive the round
				// trip.
				full[index++] = (byte)kvp.Key[i];
			}
			int len = kvp.Value.length();
			index = CloudUtils.FillInt (len,full,index);
			kvp.Value.fill(full,index);
			index += len;
		}
		if(debug)Debug.Log ("serialisation : len=" + length + " index=" + index);
		return zip (zipCompression,full);
	}
	
	public static void SetData(bool zipCompression, byte[] value, bool debug,Action<byte[] , Dictionary<string,int> , Dictionary<string,int>> sync)
	{
		byte[] unzippedValue = unzip (zipCompression,value);
		if(debug)Debug.Log ("deserialisation : len = " + unzippedValue.Length);
		Dictionary<string,int> strInt = new Dictionary<string, int>();
		Dictionary<string,int> strLen = new Dictionary<string, int>();
		int index = 0;
		// Parsing stops at a zero key length, or at any length that is negative or runs past the
		// buffer; entries read so far are kept. A repeated key makes Dictionary.Add throw.
		while(index <= unzippedValue.Length - 4){
			int len = BitConverter.ToInt32(unzippedValue,index);
			if(debug)Debug.Log ("len="+len);
			if(len == 0)break;
			index+=4;
			if(len < 0 || len > unzippedValue.Length - index)break;
			char[] val = new char[len];
			for(int i = 0 ; i < len ; i++){
				val[i] = (char)unzippedValue[i+index];
			}
			string key = new string(val,0,len);
			
			index += len;
			if(index > unzippedValue.Length - 4)break;
			int iVal = BitConverter.ToInt32(unzippedValue,index);
			if(debug)Debug.Log ("key = "+key + " len="+iVal);
			index+=4;
			if(iVal < 0 || iVal > unzippedValue.Length - index)break;
			strInt.Add (key,index);
			strLen.Add (key,iVal);
			index += iVal;
		}
		sync(unzippedValue,strInt,strLen);
	}

}
