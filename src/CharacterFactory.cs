/*
 * Lazily built singleton registry that rebuilds characters from saved kind names or picks one at
 * random. Each registered CharacterObj builds one sample instance to learn its kind name, then
 * builds new instances on request.
 */
using System.Collections.Generic;
using UnityEngine;

public class CharacterFactory
{
    public static CharacterFactory m_Instance;

    public static CharacterFactory Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CharacterFactory();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    private List<CharacterObjBase> m_Characterbjs = new List<CharacterObjBase>();

    public void Register<T>() where T : new()
    {

        // T must derive from Character; otherwise the as-cast gives null and reading m_Kind in the
        // CharacterObj constructor throws.
        m_Characterbjs.Add(new CharacterObj<T>());
    }

    private void Init()
    {
        // IronMan is not registered here, so its kind name makes CreateCharacter return null and
        // RandomCreateOne never picks it.
        Register<Bold>();
        Register<Timid>();
        Register<SD>();
        Register<NiuBi>();
        Register<Brave>();
        Register<Obscene>();
        Register<Calm>();
        Register<Change>();
        Register<Crazy>();
    }

    public void Miao()
    {
    }

    public Character CreateCharacter(string name)
    {
        // Linear search where the first match wins, so a duplicate registration hides any later
        // one.
        for (int i = 0; i < m_Characterbjs.Count; ++i)
        {
            if (m_Characterbjs[i].m_Name == name)
            {
                return m_Characterbjs[i].CreateCharacter();
            }
        }
        return null;
    }

    public Character RandomCreateOne()
    {
        // The integer overload of Random.Range excludes its maximum, so each of the nine
        // registered entries is equally likely.
        return m_Characterbjs[UnityEngine.Random.Range(0, m_Characterbjs.Count)].CreateCharacter();
    }
}

public class CharacterObjBase
{
    public Character m_Character;
    public string m_Name;
    public virtual Character CreateCharacter() { return null; }
}

public class CharacterObj<T> : CharacterObjBase where T : new()
{
    public CharacterObj()
    {
        m_Character = new T() as Character;
        m_Name = m_Character.m_Kind.ToString();

    }

    public override Character CreateCharacter()
    {
        return new T() as Character;
    }
}
