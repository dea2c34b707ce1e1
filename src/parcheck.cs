/*
 * Counts opening and closing parentheses in a string into inCount and outCount, and Start runs
 * this on a fixed sample. The counts add up across calls and are never reset.
 */
using UnityEngine;
using System.Collections.Generic;

public class parcheck : MonoBehaviour
{

    public int inCount;
    public int outCount;

    public List<int> blockStart;
    public List<int> blockEnd;

    void GetBlock(string s)
    {
        char[] c;
        c = s.ToCharArray();

        for(int i=0; i<c.Length; i++)
        {
           if (c[i] == '(')
                inCount++;
            if (c[i] == ')')
                outCount++;
        }


    }


	// Use this for initialization
	void Start ()
    {
        string s = "(349)((fdjkls)jlkfds(flkjds)(jklf(jklfds)d)fdsfsd)";
        GetBlock(s);
        
	}
}
