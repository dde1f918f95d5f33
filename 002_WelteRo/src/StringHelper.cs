/*
 * String extensions. One returns a display width that counts characters outside 0 to 127 as two
 * and ASCII as one; the other wraps a string in a quote string.
 */
using System;

public static class StringHelper {

	public static  int trueLength(this string str)
	{

		int count =0;
		
		int len = str.Length;
		
		string tmpStr = string.Empty;

        for (int i = 0; i < len; i++)
		{
            tmpStr = str.Substring(i, 1);
			int tmpChar =Convert.ToChar(tmpStr) ;
			// Example: a string of one Latin letter and one Chinese character counts 1 + 2 = 3.
			if (tmpChar < 0 || tmpChar > 127)
			{
				count += 2;
			}
			else
			{
				count += 1 ;
			}
		}
		
		return count;
		
	}

    public static string Quot(this string _input, string _quot)
    {
        return _quot + _input + _quot;
    }

}
