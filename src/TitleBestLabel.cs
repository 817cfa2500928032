using UnityEngine;

/// <summary>
/// ベストの表示制御
/// </summary>
[ExecuteInEditMode]
public class TitleBestLabel : BestLabel {


}
