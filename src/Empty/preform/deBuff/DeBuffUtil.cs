/*
 * Turns a DeBuffVo into a configured debuff node by matching its enum to a subclass and calling
 * InitBuff with its values.
 */
using Godot;

namespace Empty.preform.deBuff;

public abstract class DeBuffUtil
{
    public static DeBuff? CreateDeBuff(DeBuffVo? vo)
    {
        if (vo == null)
        {
            GD.Print("Void debuff is null");
            return null;
        }
        DeBuff? deBuff = null;
        // A name with no case leaves deBuff null, so null is returned without InitBuff.
        switch (vo.DeBuffName)
        {
            case DeBuffName.Damage:
                deBuff = new DamageDeBuff();
                break;
            case DeBuffName.Poison:
                deBuff = new PoisonDeBuff();
                break;
            case DeBuffName.Slow:
                deBuff = new SlowDeBuff();
                break;
            case DeBuffName.Fire:
                deBuff = new FireDeBuff();
                break;
            case DeBuffName.Stun:
                deBuff = new StunnedDeBuff();
                break;
        }
        // CreateName becomes the BuffName.
        deBuff?.InitBuff(vo.CreateName, vo.Duration, vo.Strength, vo.Interval);
        return deBuff;
    }
}
