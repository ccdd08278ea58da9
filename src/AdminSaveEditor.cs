/*
 * On start, reads every rock from GameCore.GetRock() and writes them to file.csv as
 * semicolon-separated rows of name, HP, armor, cost and gem drop, below a header row in Russian.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO.Compression;
using System.IO;
using UnityEngine.UI;

public class AdminSaveEditor : MonoBehaviour {
	void Start () {
			var rocks = GameCore.GetRock();
			string categories = "Название камня;Жизни;Защита;Деньги;Гемсы\n";
			foreach ( var rock in rocks ) {
				// The last character of each rock name is dropped; an empty name would make Remove
				// throw, because the index would be -1.
				categories += string.Format( "{0};{1};{2};{3};{4}\n" , rock.Name.Remove(rock.Name.Length - 1), rock.HP , rock.armor , rock.cost , rock.gemsDrop );
			}

		// The relative path resolves against the process working directory, and any earlier
		// file.csv is overwritten.
		System.IO.File.WriteAllText("file.csv", categories );
	}

	void OnGUI() {
	}
}
