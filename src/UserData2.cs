/*
 * Holds a sample record and the JsonDataConverter helpers that the response classes use to turn
 * LitJson nodes into C# arrays and strings. Each array converter returns null for a null node and
 * puts zero or an empty string in place of null elements. Two-dimensional converters size the
 * result from the outer count and the first row's count. Long converters parse each node's text
 * rather than casting.
 */
using UnityEngine;
using LitJson;

public class UserData2{
	public int        testInt;
	public string     testString;
	public int[]      testIntArr;
	public int[,]     testIntArr2;
	
	public UserData2(){
	}
	
	/// <summary>
	/// Reads four fields directly and logs both dimensions of testIntArr2 before converting it.
	/// There is no completion flag here.
	/// </summary>
	public void setData(JsonData data){
		testInt                 = (int)data["testInt"] ;
		testString              = (string)data["testString"] ;
		testIntArr             = JsonDataConverter.ComvertIntArr(data["testIntArr"]) ;
        Debug.Log("testIntArr2.count = " + data["testIntArr2"].Count);
        Debug.Log("testIntArr2[0].count = " + data["testIntArr2"][0].Count);
		testIntArr2             = JsonDataConverter.ComvertIntArrDouble(data["testIntArr2"]) ;
	}
	
}

public class JsonDataConverter{
	
	public static int[] ComvertIntArr  (JsonData data){
		if(data == null) {return null ;}
		
		
		// For [5, null, 7] this yields {5, 0, 7}, and an empty JSON array yields an empty int
		// array.
		int[] retInt = new int[data.Count];
        for (int i = 0; i < data.Count; i++)
        {
            retInt[i] = 0;
            if (data[i] != null) {
                retInt[i] = (int)data[i];
            }
        }
		
		
		return retInt ;
	}
	
	public static int[,] ComvertIntArrDouble  (JsonData data){
		if(data == null) {return null ;}
		
		
		// Width comes from the first row, so the outer array needs at least one row. For example,
		// [[1,2],[3,null]] gives {{1,2},{3,0}}.
		int[,] retInt = new int[data.Count ,  data[0].Count];
        for (int i = 0; i < data.Count; i++)
        {
        	for (int ii = 0; ii < data[i].Count; ii++)
            {
            	retInt[i,ii] = 0;
            	if (data[i][ii] != null) {
                	retInt[i,ii] = (int)data[i][ii];
            	}            	
            }
        }
		
		
		return retInt ;
	}
	
	public static string ComvertString  (JsonData data){
		// Starts from an empty string, which is returned as is when the node is null.
		string ret = string.Empty;
		
		if(data != null){
			ret = (string)data;
		}
		
		return ret ;
	}
	
	public static string[] ComvertStringArr  (JsonData data){
		if(data == null) {return null ;}
		
		
		string[] retStr = new string[data.Count];
        for (int i = 0; i < data.Count; i++)
        {
            retStr[i] = string.Empty;
            if (data[i] != null) {
                retStr[i] = (string)data[i];
            }
        }
		
		
		return retStr ;
	}
	
	public static string[,] ComvertStringArrDouble  (JsonData data){
		if(data == null) {return null ;}
		
		
		// Sized the same way as ComvertIntArrDouble, with empty strings in place of null cells.
		string[,] retStr = new string[data.Count ,  data[0].Count];
        for (int i = 0; i < data.Count; i++)
        {
        	for (int ii = 0; ii < data[i].Count; ii++)
            {
            	retStr[i,ii] = string.Empty;
            	if (data[i][ii] != null) {
                	retStr[i,ii] = (string)data[i][ii];
            	}  
            }
        }
		
		return retStr ;
	}	
	
	public static long ComvertLong  (JsonData data){
		long ret = 0;
		
		if(data != null){
			// Parsing the node's text accepts numbers that LitJson holds as either int or long.
			// For a node 42 the result is 42L.
			ret = long.Parse(data.ToString());
		}
		
		return ret ;
	}
	
	public static long[] ComvertLongArr  (JsonData data){
		if(data == null) {return null ;}
		
		
		long[] retLong = new long[data.Count];
        for (int i = 0; i < data.Count; i++)
        {
            retLong[i] = 0;
            if (data[i] != null) {
                retLong[i] = long.Parse(data[i].ToString());
            }
        }
		
		
		return retLong ;
	}
	
	public static long[,] ComvertLongArrDouble  (JsonData data){
		if(data == null) {return null ;}
		
		
		long[,] retLong = new long[data.Count ,  data[0].Count];
        for (int i = 0; i < data.Count; i++)
        {
        	for (int ii = 0; ii < data[i].Count; ii++)
            {
            	retLong[i,ii] = 0;
            	if (data[i][ii] != null) {
                	retLong[i,ii] = long.Parse(data[i][ii].ToString());
            	}            	
            }
        }
		
		
		return retLong ;
	}	
}
