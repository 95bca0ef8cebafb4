/*
 * Three values, each with several alias names. Aliases are equal values, so a switch can use only
 * one name for each value.
 */
namespace RenviRia.SharpWebBrowser {
    /// <summary>
    /// 新しいタブに最初に開くページ。空白ページ、ホームページ、設定 AnyPageInNewTab のアドレスの三つで、
    /// 呼び出し側ごとの名前はそれぞれの別名です。
    /// </summary>
    public enum TabOpenMode {
        blank,
        hp,
        any,

        Blank = blank,
        Homepage = hp,
        Search = any,

        eEmpty = blank,
        eDefaultConfig = hp,
        eAnyPage = any,

        AddressToCopy = hp,
        SpecifyAddress = any
    }
}
