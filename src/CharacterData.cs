public class CharacterData {
    public int ID;
    public string Icon;
    public string Name;
    // The saved mission value that unlocks this character; 0 needs none.
    public int Target;
}
