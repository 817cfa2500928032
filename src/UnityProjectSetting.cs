/// <summary>
/// プロジェクトごとの設定
/// </summary>
public class UnityProjectSetting
{
    /// <summary>
    /// Single shared instance; its fields start at the defaults below and can be reassigned.
    /// </summary>
    public static readonly UnityProjectSetting Entity = new UnityProjectSetting();

    public GameType GameType = GameType.Mini;
    // ステージ（テーマ）の数
    public int StageNum = 5;
    // LevelSelectで読み込みシーンを挟むステージ間隔（6なら6, 11, ...）
    public int LoadStageNo = 6;
}
