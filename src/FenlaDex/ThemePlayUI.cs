/*
 * Tracks which generated numbers the player has marked, and the current input mode. It marks a
 * number only if the NumberDisplay list holds it, and it checks lists against the marks.
 */
using UnityEngine;
using System.Collections.Generic;
using TordeRex;


namespace FenlaDex
{
[System.Serializable]
public class ThemePlayUI 
{
	
	public Color _original_chart_grid_color;
	
	public List<int> display_grid_datas;
	
	public INPUTMODE userinput;
	public ThemePlayUI()
	{
		userinput=INPUTMODE.MANUAL;
		display_grid_datas=new List<int>();
			
	}
		
	public void AddValues()
	{
		display_grid_datas=NumberDisplay.instance._generatedList;
	}
	
	
	/// <summary>
	/// int.Parse throws on non-numeric text, and a value that is already marked is not added twice.
	/// </summary>
	public void setMarkedPanel(string number,Color targetcolor)
	{
		foreach(int val in NumberDisplay.instance._generatedList)
		{
			if(val== int.Parse(number) && !display_grid_datas.Contains(val))
            {
				display_grid_datas.Add(int.Parse(number));
				break;
				
			}			
		}
		
	}
	
	public void setUserInput(INPUTMODE mode)
	{
		userinput=mode;
		
	}
	
	public INPUTMODE getInputMode()
	{
		return userinput;
	}
	
	 
	/// <summary>
	/// True when any value of list is among the marks; an empty list gives false.
	/// </summary>
	public bool isValuesMatch(List<int> list)
	{
		foreach(int val in list)
		{
			foreach( int mat in display_grid_datas)
			{
				if(mat==val)
				{
					return true;
				}
			}
		}
		return false;
	}
}
}
