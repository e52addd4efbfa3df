using ICSharpCode.AvalonEdit.Highlighting.Xshd;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Highlighting.Tortavio
{
    /// <summary>
    /// 高亮显示数据
    /// </summary>
    public class TortavioHighLightData
    {
        /// <summary>
        /// 样式
        /// </summary>
        private TortavioHighLightStyle _style;

        /// <summary>
        /// 高亮字典
        /// </summary>
        private Dictionary<String, String> _words;

        /// <summary>
        /// 构造函数
        /// </summary>
        public TortavioHighLightData()
        {
            // The dictionary always exists, so Words is never null for code that reads it.
            Words = new Dictionary<String, String>();
        }

        /// <summary>
        /// 高亮显示样式
        /// </summary>
        public TortavioHighLightStyle Style
        {
            get { return _style; }
            set { _style = value; }
        }

        /// <summary>
        /// 高亮字典
        /// </summary>
        public Dictionary<String, String> Words
        {
            get { return _words; }
            private set { _words = value; }
        }

        /// <summary>
        /// 设置需要高亮显示的关键词
        /// </summary>
        /// <param name="words">关键词</param>
        public void SetWords(params String[] words)
        {
            // A null or empty argument leaves the existing words unchanged.
            if (words != null && words.Length > 0)
            {
                foreach (var word in words)
                {
                    // Repeated keywords are ignored, so each word yields one rule per list. A null
                    // word makes the dictionary throw.
                    if (!Words.ContainsKey(word))
                        Words.Add(word, word);
                }
            }
        }
    }

    /// <summary>
    /// 高亮显示类，可同时支持设置多个样式，显示多个不同颜色的高亮单词
    /// </summary>
    public static class TortavioHighLight
    {
        /// <summary>
        /// 高亮前景色
        /// </summary>
        private static HighlightingBrush _tortavioHightLightForeground01 = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString("#444444"));

        /// <summary>
        ///  高亮前景色-备用
        /// </summary>
        private static HighlightingBrush _tortavioHightLightForeground02 = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString("#444444"));

        /// <summary>
        /// 高亮背景色
        /// </summary>
        private static HighlightingBrush _tortavioHightLightBackground01 = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString("#56a4e5"));

        /// <summary>
        /// 高亮背景色-备用
        /// </summary>
        private static HighlightingBrush _tortavioHightLightBackground02 = new SimpleHighlightingBrush((Color)ColorConverter.ConvertFromString("#d1ebff"));

        /// <summary>
        /// 规则名称标识，用于区别是不是高亮显示规则
        /// </summary>
        private static int _ruleSetSign = 99;

        /// <summary>
        /// 原始高亮显示样式的语法定义，会根据传入的参数不停累加语法定义
        /// </summary>
        private static TortavioSyntaxDefinition _syntaxDefinition = null;

        /// <summary>
        /// 高亮显示样式定义，会根据传入的参数不停累加语法定义
        /// </summary>
        private static TortavioHighLightDefinition _definition = null;

        #region 数据方法

        /// <summary>
        /// 数据方法，数据时调用构建高亮显示样式定义
        /// </summary>
        public static TortavioHighLightDefinition Load(IHighlightingDefinitionReferenceResolver resolver, params TortavioHighLightData[] highLightDatas)
        {
            // With no data at all, no definition is built and callers get null.
            if (highLightDatas == null || highLightDatas.Length < 1)
                return null;

            //1.获取所有的高亮样式和高亮字符
            var highLightDataList = highLightDatas.ToList();

            //2.设置语法信息
            _syntaxDefinition = new TortavioSyntaxDefinition();
            // A fresh GUID gives every syntax definition built by Load a distinct name.
            _syntaxDefinition.Name = Guid.NewGuid().ToString();

            //3.构建高亮显示样式
            //3.1构建第一个高亮样式
            BuildHighLightWords(_syntaxDefinition, highLightDataList[0].Style, highLightDataList[0].Words, true);

            //3.2构建剩余的高亮样式
            var firstHighLightData = highLightDataList.First();
            //3.3.将高亮显示样式的配置数据从列表中删除
            if (highLightDataList.Count > 0)
                highLightDataList.Remove(firstHighLightData);

            foreach (var highLightData in highLightDataList)
            {
                BuildHighLightWords(_syntaxDefinition, highLightData.Style, highLightData.Words);
            }

            //4.加载高亮显示
            _definition = new TortavioHighLightDefinition(_syntaxDefinition, resolver);

            return _definition;
        }

        #endregion 数据方法

        #region 样式和高亮字符构建方法

        private static void BuildHighLightWords(TortavioSyntaxDefinition tortavioSyntaxDefinition, TortavioHighLightStyle highLightStyle, Dictionary<string, string> highLightWords, bool isFirstRuleSet = false)
        {
            // A list without a style or without words adds neither a colour nor rules.
            if (highLightStyle == null || highLightWords == null || highLightWords.Count < 1)
                return;

            //高亮规则样式
            var xshdColor = new XshdColor();
            xshdColor.Foreground = new SimpleHighlightingBrush(highLightStyle.ForegroundBrush);
            xshdColor.Background = new SimpleHighlightingBrush(highLightStyle.BackgroundBrush);
            xshdColor.FontWeight = highLightStyle.FontWeight;
            xshdColor.FontStyle = highLightStyle.FontStyle;
            xshdColor.Name = highLightStyle.Name;
            tortavioSyntaxDefinition.Elements.Add(xshdColor);

            //高亮规则
            if (isFirstRuleSet)
            {
                var ruleSet = new XshdRuleSet();
                // ColumnNumber holds the marker value 99 so that later lists can find this rule
                // set again. It is not a real column.
                ruleSet.ColumnNumber = _ruleSetSign;

                //高亮单词
                foreach (var highLightWord in highLightWords)
                {
                    var wordPair = highLightWord;

                    //span
                    var span = new XshdSpan();
                    // The colour is looked up by the style name, so each list's style needs its
                    // own name for its words to get its own look.
                    span.SpanColorReference = new XshdReference<XshdColor>(null, highLightStyle.Name);
                    // The keyword is used as a regular expression, so characters such as '.', '+'
                    // or '(' in a word act as regex syntax rather than literal text.
                    span.BeginRegex = wordPair.Key;
                    // An empty end pattern makes the span stop right after the keyword, so only
                    // the word itself takes the colour.
                    span.EndRegex = String.Empty;
                    ruleSet.Elements.Add(span);
                }

                tortavioSyntaxDefinition.Elements.Add(ruleSet);
            }
            else
            {
                // The rule set is found by its ColumnNumber marker rather than by position.
                // SingleOrDefault throws if more than one element carries that number. It returns
                // null when the first list added no rule set, because that list had no style or no
                // words; in that case every later list is skipped.
                var ruleSet = tortavioSyntaxDefinition.Elements.SingleOrDefault(p => p.ColumnNumber == _ruleSetSign) as XshdRuleSet;
                if (ruleSet == null)
                    return;

                //高亮单词
                foreach (var highLightWord in highLightWords)
                {
                    var wordPair = highLightWord;

                    //span
                    var span = new XshdSpan();
                    span.SpanColorReference = new XshdReference<XshdColor>(null, highLightStyle.Name);
                    span.BeginRegex = wordPair.Key;
                    span.EndRegex = String.Empty;
                    ruleSet.Elements.Add(span);
                }
            }
        }

        #endregion 样式和高亮字符构建方法
    }
}
