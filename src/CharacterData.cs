using System;
using UniRx;

/// <summary>
/// One character's record for a match. Sorting a list of them puts the highest score first.
/// </summary>
public class CharacterData : IDisposable, IComparable<CharacterData>
{
    public string name;
    public string animName;
    public CharacterType type;
    public ReactiveProperty<int> rxScore = new ReactiveProperty<int>();

    public CharacterData(string name, string avatar, CharacterType type)
    {
        this.name = name;
        this.animName = avatar;
        this.type = type;
    }

    public int CompareTo(CharacterData other)
    {
        return other.rxScore.Value.CompareTo(rxScore.Value);
    }

    public void Dispose()
    {
        rxScore.Dispose();
    }
}
