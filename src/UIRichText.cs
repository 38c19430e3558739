/* 
 * 图文混排的文字：文字中可带 Util.TranslateWildcard 写下的 [sprite=名字] 图标
 */
public class UIRichText : UILabel
{
}
