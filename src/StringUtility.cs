/*
 * Builds a random string of the given length from the lowercase letters a to z, each picked with
 * equal chance.
 */
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// 文字列のユーティリティ
/// </summary>
public static class StringUtility {

	/// <summary>
	/// ランダム文字列作成
	/// </summary>
	public static string GenerateRandomString(int length)
    {
        var stringBuilder = new StringBuilder(length);
        var random = new System.Random();
        var character = "abcdefghijklmnopqrstuvwxyz";
        // A length of 0 returns an empty string; a negative length already throws in the
        // StringBuilder constructor.
        for (var i = 0; i < length; i++)
        {
            var index = random.Next(character.Length);
            var randomCharacter = character[index];
            stringBuilder.Append(randomCharacter);
        }
        return stringBuilder.ToString();
    }

}
