/*
 * Turns a shop item's category and subtype into a display label. The point and consumption
 * categories use the subtype as an index into their own arrays. The other known categories return
 * a fixed label. An unrecognised category keeps the default.
 */
using UnityEngine;

public class ItemCategoryTextData
{
    // ポイントのカテゴリー
    private static string[] PointItem = new string[] { "その他", "桜ジェム", "コイン", "フレンドP", "改良P", "桜ジェム(有償)" };
    // 消費品のカテゴリー
    private static string[] ConsumptionItem = new string[] { "その他", "回復", "ランクアップ", "ガチャチケット", "ドレスセット", "イベント","素材","ルーム" };
    // ドレスのカテゴリー
    private static string[] Dress = new string[] { "" };
    // 楽曲のカテゴリー
    private static string[] Music = new string[] { "" };
    // ルームのカテゴリー
    private static string[] RoomItem = new string[] { "" };
    // 称号のカテゴリー
    private static string[] Title = new string[] { "" };
    
    public static string getItemCategoryName(int itemType, int itemSubType)
    {
        // Default label, returned when the category matches no case or the subtype is past the end
        // of its array.
        string ret = "その他";

        switch (itemType)
        {
            case (int)Obj.SHOP_ITEM.CATEGORY.POINT:
                // Only the upper bound is checked. For example, subtype 2 picks the third point
                // entry, while subtype 6 equals the length 6 and keeps the default.
                if (itemSubType < PointItem.Length)
                {
                    ret = PointItem[itemSubType];
                }
                break;
            case (int)Obj.SHOP_ITEM.CATEGORY.CONSUMPTION:
                if (itemSubType < ConsumptionItem.Length)
                {
                    ret = ConsumptionItem[itemSubType];
                }
                break;
            // These categories ignore itemSubType.
            case (int)Obj.SHOP_ITEM.CATEGORY.DRESS:
                ret = "ドレス";
                break;
            case (int)Obj.SHOP_ITEM.CATEGORY.MUSIC:
                ret = "楽曲";
                break;
            case (int)Obj.SHOP_ITEM.CATEGORY.ROOM:
                ret = "ルーム";
                break;
            case (int)Obj.SHOP_ITEM.CATEGORY.TITLE:
                ret = "称号";
                break;
        }

        return ret;
    }
}
