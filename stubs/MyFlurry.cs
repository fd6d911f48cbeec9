// Stand-in for the analytics wrapper: it logs each event and sends nothing.
using UnityEngine;

public static class MyFlurry {
    public static void CharacterSelect(int id) { Debug.Log("MyFlurry.CharacterSelect " + id); }
}
