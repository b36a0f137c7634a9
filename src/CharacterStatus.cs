/*
 * Holds four integer values for a character: series, brand, rarity and attribute. They are written
 * together by Initialize and read through get-only properties.
 */
using System;
using UnityEngine;

// --------------------------------------------------
// キャラクターステータス
// --------------------------------------------------
public class CharacterStatus
{

    // --------------------------------------------------
    // 変数宣言
    // --------------------------------------------------
    private int _series;          // シリーズ
    private int _brand;           // ブランド
    private int _rarity;          // レアリティ
    private int _attribute;       // アトリビュート

    // --------------------------------------------------
    // 初期化関数
    // --------------------------------------------------
    public void Initialize(int series,int brand,int rarity,int attribute)
    {
        // The values are stored as given, with no range check. Before Initialize all four read 0,
        // and a later call replaces all of them.
        _series = series;
        _brand = brand;
        _rarity = rarity;
        _attribute = attribute;
    }

    // --------------------------------------------------
    // シリーズゲッター
    // --------------------------------------------------
    public int Series
    {
        // Each property returns its field directly. Since there are no setters, Initialize is the
        // only way to change these values.
        get
        {
            return _series;
        }
    }

    // --------------------------------------------------
    // ブランドゲッター
    // --------------------------------------------------
    public int Brand
    {
        get
        {
            return _brand;
        }
    }

    // --------------------------------------------------
    // レアリティゲッター
    // --------------------------------------------------
    public int Rarity
    {
        get
        {
            return _rarity;
        }
    }

    // --------------------------------------------------
    // アトリビュートゲッター
    // --------------------------------------------------
    public int Attribute
    {
        get
        {
            return _attribute;
        }
    }
}
