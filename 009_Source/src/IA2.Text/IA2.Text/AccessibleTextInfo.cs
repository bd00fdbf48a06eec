/*
 * Wraps an AccessibleText and caches what it reads from it: the character count, the full text and
 * each named attribute, each read lazily on first use. Tag, class and editability checks are built
 * on those cached reads. Cached values are never refreshed for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using IAccessible2Lib;
using ManagedIAccessible2;

namespace IA2Text
{
	public class AccessibleTextInfo : Accessible2Info
	{
		private readonly AccessibleText _acc;

		private readonly Dictionary<string, string> _attributes;

		private string _text;

		/// <summary>
		/// Null until NCharacters is first read; it then holds the count taken from the accessible.
		/// </summary>
		private int? _nCharacters { get; set; }

		public AccessibleTextInfo(AccessibleText accessible)
			: base(accessible)
		{
			if (accessible == null)
			{
				throw new ArgumentNullException("accessible");
			}
			_acc = accessible;
			_attributes = new Dictionary<string, string>();
		}

		public AccessibleText Accessible => _acc;
		public int NCharacters
		{
			get
			{
				int valueOrDefault = _nCharacters.GetValueOrDefault();
				if (!_nCharacters.HasValue)
				{
					valueOrDefault = _acc.NCharacters;
					_nCharacters = valueOrDefault;
					return valueOrDefault;
				}
				return valueOrDefault;
			}
		}
		/// <summary>
		/// A null result from GetText is stored as an empty string, so the text is fetched at most
		/// once.
		/// </summary>
		public string Text => _text ?? (_text = GetText() ?? string.Empty);
		public bool IsEditableText
		{
			get
			{
				// Requires the editable state and no read-only state. Even then, an input tag in
				// Chrome or an unknown app yields false; every other app yields true.
				if (HasState(IA2States.IA2_STATE_EDITABLE) && !HasState(System.Windows.Forms.AccessibleStates.ReadOnly))
				{
					switch (App)
					{
					case IA2App.Chrome:
						if (IsTag("input"))
						{
							return false;
						}
						break;
					case IA2App.Unknown:
						return false;
					}
					return true;
				}
				return false;
			}
		}

		public string GetAttribute(string name)
		{
			// Null values are cached too, because TryGetValue still finds the stored key, so each
			// name is queried at most once.
			if (!_attributes.TryGetValue(name, out var value))
			{
				value = Accessible.GetAttribute(name);
				_attributes[name] = value;
			}
			return value;
		}

		public bool IsTag(string tag)
		{
			return GetAttribute("tag")?.Equals(tag, StringComparison.OrdinalIgnoreCase) ?? false;
		}

		public bool HasClass(string classname)
		{
			string attribute = GetAttribute("class");
			if (!string.IsNullOrWhiteSpace(attribute))
			{
				// Splits on single spaces and matches case-sensitively, so "a ql-editor" matches
				// "ql-editor" but "QL-editor" does not.
				return attribute.Split(' ').Contains(classname);
			}
			return false;
		}

		private string GetText()
		{
			switch (App)
			{
			case IA2App.Hannover:
				// Hannover gets an explicit end offset equal to the character count. Other apps
				// pass -1, which IAccessible2 treats as the end of the text.
				return _acc.GetText(0, _acc.NCharacters);
			default:
				return _acc.GetText(0, -1);
			}
		}
	}
}
