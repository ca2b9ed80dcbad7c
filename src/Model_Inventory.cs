/// <summary>
/// Builds the avatar inventory from installer settings and gives each avatar an ID, a name and the
/// shared price. Owned counts are read from and written to PlayerPrefs under the ID.
/// </summary>
public class Model_Inventory
{
    public InventoryData[] Avatars;
    


    public Model_Inventory(Model_Inventory_Installer.Settings settings)
    {
        Avatars = new InventoryData[settings.inventory_Avatars.Length];

        for (int i = 0; i < Avatars.Length; i++)
        {
            // IDs start at 100, so the third avatar gets ID 100 + 2 = 102, which is also its
            // PlayerPrefs key.
            int id = i + 100;
            Avatars[i] = new InventoryData(id, settings.inventory_Avatars[i]);
            Avatars[i].price = settings.price;
        }
        // An empty avatar list makes this index throw.
        Avatars[0].Num = 1;//默认拥有第一个角色
    }
}



public class InventoryData
{
    private int _num;
    public int price;


    public InventoryData(int id, string name)
    {
        ID = id;
        Name = name;
    }


    public int ID { get; }

    public string Name { get; }

    // 从来没有获得/拥有的角色，就是0
    public int Num
    {
        get
        {
            _num = UnityEngine.PlayerPrefs.GetInt(ID.ToString(), 0);   //没有数据，应该是0
            return _num;
        }

        set
        {
            UnityEngine.PlayerPrefs.SetInt(ID.ToString(), value);
            _num = value;
        }
    }
}
