using UnityEngine;

public class ScoreSheetController : MonoBehaviour
{
	public TextAsset scoreSheet;

	// Split this up into lines of strings
	private string[] sheetRows;
	
	// Start is called when the object is created.
	// Do all your setup here.
	public void Start()
	{
		if (!scoreSheet)
		{
			Debug.LogError("Score sheet is missing on gameobject in rootScene!");
		}
		
		sheetRows = scoreSheet.text.Split( '\n' );
	}

	public string[] GetLevelScoreSheet(string level)
	{
		// Only the last three characters of the level name are matched against the first column of
		// each row.
		level = level.Substring(level.Length-3, 3);
		
		// The last row is skipped, which handles the empty string left by a trailing newline.
		for (int i = 0; i < sheetRows.Length - 1; i++)
		{
			string[] sheetRow = sheetRows[i].Split( ';' );
			if (sheetRow[0] == level)
			{
				return sheetRow;
			}
		}
		
		// A null return means the level has no row in the sheet.
		return null;
	}
}
