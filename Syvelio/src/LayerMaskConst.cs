/// <summary>
/// Unity layer bit masks for raycasts and culling: each value is a single bit, 1 &lt;&lt; layer
/// index, so masks combine with |. For example, Player is 65536, which is layer 16.
/// </summary>
public class LayerMaskConst
{
	public const int Default = 1;
	public const int TransparentFX = 2;
	public const int IgnoreRaycast = 4;
	public const int Water = 16;
	public const int UI = 32;
	public const int groundHit = 256;
	public const int OpUILayer = 512;
	public const int landLayer = 1024;
    /// <summary>
    /// From here on each value is 1024 shifted left by n, which is layer 10 + n. The trailing
    /// comment shows the resulting number.
    /// </summary>
    public const int screenLayer = 1024 << 1;	//2048
    public const int World = 1024 << 2;	//4096

    public const int Build = 1024 << 3;	//8192
    public const int SoliderArea = 1024 << 5;	//32768
    public const int Player = 1024 << 6;	//65536
    public const int Enemy = 1024 << 7;	//131072
    public const int MovingArmy = 1024 << 8;	//262144
    public const int HomeBuild = 1024 << 9;	//524288
    public const int Chest = 1024 << 10;	//1048576
}
