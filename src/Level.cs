using UnityEngine;

/// <summary>
/// The task of each of the 20 levels, one row a level (row = level number - 1). Entry 0 is the
/// target: "ANIMALS" counts any kill, any other entry is the name of the animal to hunt.
/// </summary>
public class Level : MonoBehaviour {
    public string[][] levelTask1 = new string[][]{
        new string[]{"ANIMALS"}, new string[]{"Deer"}, new string[]{"Boar"}, new string[]{"ANIMALS"},
        new string[]{"Deer"}, new string[]{"Boar"}, new string[]{"ANIMALS"}, new string[]{"Deer"},
        new string[]{"Boar"}, new string[]{"ANIMALS"}, new string[]{"Deer"}, new string[]{"Boar"},
        new string[]{"ANIMALS"}, new string[]{"Deer"}, new string[]{"Boar"}, new string[]{"ANIMALS"},
        new string[]{"Deer"}, new string[]{"Boar"}, new string[]{"ANIMALS"}, new string[]{"Deer"}
    };
}
