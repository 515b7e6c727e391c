/*
 * Runs an incremental search over the child items of the target UI Automation element. Prepare
 * picks a command for the element's control type and expands the element if it can be expanded. It
 * then collects the descendants that can be selected or are of the Custom type and that take
 * keyboard focus, and has the command build a map from each item's position to its name. Execute
 * filters those names with one Migemo regex per space-separated term and selects the first hit.
 * Next and Previous walk the hits, and each selection is queued behind the one before it.
 */
namespace MigemizeWindows
{
    using KaoriYa.Migemo;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Automation;
    using System.Threading.Tasks;

    /// <summary>
    /// Migemize.
    /// </summary>
    public class Migemize : IOperationInternal
    {
        /// <summary>
        /// 入力された文字にヒットしたAutomationElement群.
        /// </summary>
        private static List<int> _result = new List<int>();

        /// <summary>
        /// _resultのDictionary<int, string>版.
        /// </summary>
        private static Dictionary<int, string> _resultDic = new Dictionary<int, string>();

        /// <summary>
        /// 各コントロールのListのDictionary.
        /// </summary>
        private static Dictionary<int, string> _list;

        /// <summary>
        /// Listのコントロール群.
        /// </summary>
        private AutomationElementCollection _elementCollection;

        /// <summary>
        /// コマンド.
        /// </summary>
        private ICommand _command;

        /// <summary>
        /// _elementCollectionのIndex.
        /// </summary>
        private int _currentIndex;

        /// <summary>
        /// 最後に始めた選択. 次の選択はこの後に続けて行う.
        /// </summary>
        private Task _selecting = Task.FromResult(true);

        /// <summary>
        /// 準備.
        /// </summary>
        /// <returns>準備できたか.</returns>
        public bool Prepare()
		{
            // A control type with no command makes Prepare fail, so ProcessingFlow does not start
            // input.
            if (!CommandCollection.TryGetCommand(Target.ElementInfo.ControlType, out _command))
            {
                return false;
            }
            object pattern;
            // Expanding first lets a collapsed list, such as a drop-down, expose its items to
            // FindAll.
            if (Target.Element.TryGetCurrentPattern(ExpandCollapsePattern.Pattern, out pattern))
            {
                (pattern as ExpandCollapsePattern).Expand();
            }
                
            var selectableCondition = new PropertyCondition(AutomationElement.IsSelectionItemPatternAvailableProperty, true);
            var customCondition = new PropertyCondition(AutomationElement.ControlTypeProperty, ControlType.Custom);
            var focusableCondition = new PropertyCondition(AutomationElement.IsKeyboardFocusableProperty, true);

            // An item qualifies when it is keyboard focusable and either supports
            // SelectionItemPattern or is of the Custom control type.
            var condition = new AndCondition(new OrCondition(selectableCondition, customCondition), focusableCondition);
            _elementCollection = Target.Element.FindAll(TreeScope.Descendants, condition);

            if (_elementCollection.Count == 0)
            {
                return false;
            }

            // The keys of _list are the positions that Select later uses to index
            // _elementCollection.
            _command.GetNames(_elementCollection, out _list);
            return true;
        }

		/// <summary>
		/// Filter
		/// </summary>
		/// <param name="list">対象のリスト</param>
		/// <param name="inputs">input文字の配列.</param>
		/// <returns></returns>
        private IEnumerable<KeyValuePair<int, string>> Filter(IEnumerable<KeyValuePair<int, string>> list, string[] inputs)
        {
            _resultDic.Clear();
            var regex = Migemo.GetRegex(inputs[0]);
			// Where is lazy, so the regex runs only when the caller enumerates the result. Each
			// recursive call wraps the previous query, so an item survives only if it matches
			// every term: for "ab cd" the first pass keeps names matching the regex for "ab" and
			// the second keeps those that also match "cd".
			var queryResults = list.Where(str =>
			{
				var match = regex.Match(str.Value);
				if (match.Success && !_resultDic.ContainsKey(str.Key))
				{
					_resultDic.Add(str.Key, str.Value);
				}
				return match.Success;
			});

            if (inputs.Length > 1)
            {
                return Filter(queryResults, inputs.Skip(1).ToArray());
            }

            return queryResults;
        }

        /// <summary>
        /// 実行.
        /// </summary>
        /// <param name="input">入力された文字.</param>
        /// <returns>入力された文字にヒットしたかどうか(空白だったらTrue).</returns>
        public bool Execute(string input)
        {
            // Splitting on single spaces makes each word its own filter term.
            var inputs = input.Split(new char[] { ' ' });
            var ret = false;

			var result = Filter(_list, inputs).Select(element => element.Key).ToList();
            if (result.Count > 0)
            {
                Select(result[0]);
                // _result and the index are replaced only on a hit, so a miss keeps the previous
                // hits for Next and Previous.
                _currentIndex = 0;
                _result = result;
                ret = true;
            }

            return ret;
        }

        /// <summary>
        /// 前に戻る.
        /// </summary>
        public void Previous()
        {
            // At the first hit the index is clamped and nothing new is selected.
            if (_currentIndex <= 0)
            {
                _currentIndex = 0;
                return;
            }

            _currentIndex--;
            Select(_result[_currentIndex]);
        }

        /// <summary>
        /// 前に進む.
        /// </summary>
        public void Next()
        {
            if (_currentIndex >= _result.Count - 1)
            {
                _currentIndex = _result.Count - 1;
                return;
            }

            _currentIndex++;
            Select(_result[_currentIndex]);
        }

        /// <summary>
        /// 選択.
        /// </summary>
        /// <param name="index">選択するAutomationElementのindex.</param>
        private void Select(int index)
        {
			// ContinueWith chains each selection onto the last one, so scrolling and selecting run
			// one at a time on a pool thread, in the order they were requested.
			_selecting = _selecting.ContinueWith(t =>
				{
					_elementCollection[index].ScrollIntoView();
					_command.Select(_elementCollection[index]);
				});
        }

        /// <summary>
        /// 初期化.
        /// </summary>
        public void Clear()
        {
            _currentIndex = 0;
            _result.Clear();
        }
    }
}
