using UnityEngine;
using System;
using System.IO;

public class SaveFile : MonoBehaviour {

	// Use this for initialization
	void Start () {
		string Line = "First line" + Environment.NewLine;
		string docpath = Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);

		// WriteAllText replaces any existing FileName.txt, so each start leaves exactly one line.
		File.WriteAllText(Path.Combine(docpath, "FileName.txt"),Line);

		//String Array for storing massive string to be inserted into the file
		string[] arry = new string[10];
		for(var i=0; i<arry.Length; i++){
			arry[i]="Hellow World"+ Environment.NewLine;
			// AppendAllText opens and closes the file on every pass and never truncates, so each
			// run adds ten more lines.
			File.AppendAllText(Path.Combine(docpath, "WriteFile.txt"),arry[i]);
		}
	}

	// Update is called once per frame
	void Update () {

	}
}
