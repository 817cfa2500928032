/// <summary>
/// 続けないボタン：ゲームを終えてリザルトへ
/// </summary>
public class NoThanksButtonAssistant : ButtonAssistant
{
    protected override void OnClickButton()
    {
        SingletonMonoBehaviour<GameManager>.Instance.End(false);
    }
}
