/*
 * Turns three sprite atlases from Model_Sprite_Installer into lookups once Zenject calls
 * Initialize. AnimationAtlas groups sprites into animations by name prefix, and IconAtlas maps
 * names to single sprites. Both fall back to a default when a key is missing.
 */
using UnityEngine.U2D;
using Zenject;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class Model_Sprite : IInitializable
{
    private Model_Sprite_Installer _Settings;







    public Model_Sprite(Model_Sprite_Installer settings)
    {
        _Settings = settings;
    }


    public AnimationAtlas Character { get; private set; }
    public AnimationAtlas Prop { get; private set; }
    public IconAtlas Avatar { get; private set; }



    public void Initialize()
    {
        Character = new AnimationAtlas(_Settings.characterAtlas);
        Prop = new AnimationAtlas(_Settings.propAtlas);
        Avatar = new IconAtlas(_Settings.avatarAtlas);
    }







    public class IconAtlas
    {
        private readonly Dictionary<string, Sprite> dic = new Dictionary<string, Sprite>();
        private readonly Sprite[] sprites;



        public IconAtlas(SpriteAtlas atlas)
        {
            if (atlas != null && atlas.spriteCount > 0)
            {
                sprites = new Sprite[atlas.spriteCount];
                atlas.GetSprites(sprites);

                foreach (var sp in sprites)
                {
                    // The key is the sprite name without its last seven characters. A shorter name
                    // makes Substring throw, and two sprites with the same key make Add throw.
                    dic.Add(sp.name.Substring(0, sp.name.Length - 7), sp);
                }
            }
        }



        public Sprite GetSprite(string key)
        {
            if (!dic.ContainsKey(key))
            {
                // Unknown keys get the first sprite of the atlas.
                return sprites[0];
            }
            else
            {
                return dic[key];
            }
        }
    }




    public class AnimationAtlas
    {
        // 创建字典
        private readonly Dictionary<string, SpriteAnimation> dic = new Dictionary<string, SpriteAnimation>();

        private readonly IEnumerable<IGrouping<string, Sprite>> query;

        private readonly Sprite[] sprites;




        public AnimationAtlas(SpriteAtlas atlas)
        {
            if (atlas != null && atlas.spriteCount > 0)
            {
                sprites = new Sprite[atlas.spriteCount];
                atlas.GetSprites(sprites);


                //创建动画
                query = sprites.GroupBy(sp => sp.name.Split('_')[0], sp => sp);

                // Sprites are grouped by the text before the first underscore, so "bird_0" and
                // "bird_1" form one animation keyed "bird".
                foreach (var i in query)
                {
                    dic.Add(i.Key, new SpriteAnimation(i.ToList()));
                }
            }
        }




        public SpriteAnimation GetAnimation(string key)
        {
            if (!dic.ContainsKey(key))
            {
                // Unknown keys get a new animation built from the first group, and it is built
                // again on every such call.
                return new SpriteAnimation(query.First().ToList());
            }
            else
            {
                return dic[key];
            }
        }
    }
}
