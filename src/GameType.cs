using System;

/// <summary>
/// ゲームタイプ定義
/// </summary>
[Flags]
public enum GameType {
    /// <summary>
    /// Bit values, so one mask field can hold several game types.
    /// </summary>
    Mini = 1 << 0,  // ミニゲーム
    ModeSelect = 1 << 1,  // モードセレクト付きゲーム
    LevelSelect = 1 << 2,  // レベルセレクト付きゲーム
}
