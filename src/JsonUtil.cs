/*
 * Parses a JSON text, takes the array stored under one key, and turns each element's string value
 * into a T with the caller's parser, keeping the array's order.
 */
using System;
using UnityEngine;
using Boomlagoon.JSON;
 
public class JsonUtil 
{
    public static T[] JsonStringToArray<T>(string jsonString, string jsonKey, Func<string, T> parser)
    {
        
        var jsonObject = JSONObject.Parse(jsonString);

        var dataArray = jsonObject.GetArray(jsonKey);
	
        var result = new T[dataArray.Length];

        for(var i = 0; i < dataArray.Length; ++i)
        {
            result[i] = parser(dataArray[i].Str.ToString());
        }

         return result;
    }
}
