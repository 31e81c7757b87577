/// <summary>
/// 资源包名称,对应 StreamingAssets 下的文件夹
/// </summary>
public enum AssetBundleNames
{
    gamedatas,
    textures,
    prefabs,
    sounds,
}
