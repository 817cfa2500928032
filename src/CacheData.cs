/// <summary>
/// シーン間で受け渡すデータ（メモリ上のみ）
/// </summary>
public class CacheData
{
    public static readonly CacheData Entity = new CacheData();

    // 1始まりのステージ番号
    public int StageNo = 1;
    public bool IsClear;
    public bool IsNewRecored;
    public int CurrentScore;
}
