/*
 * Holds Unity layer indices, which run from 0 to 31, as static ints, so other code uses layer
 * numbers directly.
 */
using UnityEngine;

public class LayerId
{
    [Header("默认层")]
    public static int Default = 0;

    [Header("柱子")]
    public static int zhuZi = 9;
    

    //射击区
    public static int Hie = 10;
    public static int Lan = 11;
    public static int FenHong = 12;
    public static int Lv = 13;
    public static int Huang = 14;
    public static int Bai = 15;
    public static int Boss = 16;
    public static int Bai1 = 17;

    //隐身区
    public static int Hie1 = 20;
    public static int Lan1 = 21;
    public static int FenHong1 = 22;
    public static int Lv1 = 23;
    public static int Huang1 = 24;
    
    public static int NoShow = 28;
    public static int Sighting = 27;
    public static int Player = 30;
    public static int AiPlayer = 31;
}
