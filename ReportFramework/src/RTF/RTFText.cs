/*
 * Represents a run of RTF text that can become a row of word labels and be split at a page edge.
 * MakeGroup turns the words, starting with this run itself, into labels placed side by side in one
 * group. GetSpellingGroups walks those labels until one overflows, and DoSpell tries to hyphenate
 * that word so its first part stays on the line. The word list and the group's items share
 * indexes, which RemoveWord and GetSpellingGroups rely on, so MakeGroup must run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using ReportFramework.Engine.Abstraction;
using ReportFramework.Engine.Abstraction.Components;
using ReportFramework.Engine.Abstraction.Layouts;
using ReportFramework.Engine.Abstraction.Styles;
using ReportFramework.Engine.Abstraction.Utils;
using ReportFramework.Utils;

namespace ReportFramework.RTF
{
  public class RTFText
  {
    public const string TEXT_SPACE = " ";

    private bool _spellEnable;
    private Font _font;
    private string _text;
    private Color _foreColor;
    private Color _backColor;
    private RtfTextAlign _textAligment;
    /// <summary>
    /// Once filled, index 0 is always this run itself.
    /// </summary>
    private List<RTFText> _words;
    /// <summary>
    /// Filled by MakeGroup with one label per entry of _words, in the same order.
    /// </summary>
    private AbstractGroup _group;

    ~RTFText()
    {
      _font = null;
      _text = null;
    }

    public RTFText()
    {
      _text = string.Empty;
      _spellEnable = false;
      _words = new List<RTFText>();
      _group = new AbstractGroup();
    }

    public RTFText(bool enableSpelling)
      : this()
    {
      _spellEnable = enableSpelling;
    }


    public Font FontItem
    {
      get { return _font; }
      set { _font = value; }
    }
    public string Text
    {
      get { return _text; }
      set { _text = value; }
    }
    public Color ForeColor
    {
      get { return _foreColor; }
      set { _foreColor = value; }
    }
    public Color BackColor
    {
      get { return _backColor; }
      set { _backColor = value; }
    }
    public RtfTextAlign TextAlignment
    {
      get { return _textAligment; }
      set { _textAligment = value; }
    }

    /// <summary>
    /// Any alignment not matched by a case gets the default returned at the end.
    /// </summary>
    public Alignment GetComponentAlignment()
    {
      switch (_textAligment)
      {
        case RtfTextAlign.Center:
          return new Alignment(96);
        case RtfTextAlign.Right:
          return new Alignment(4);
        case RtfTextAlign.Justify:
          return new Alignment(16);
      }
      return new Alignment(2);
    }

    /// <summary>
    /// Keeps the longest syllable prefix that, with a trailing hyphen, still fits after
    /// currentWidth. For example, with syllables "re", "port", "ing", currentWidth 80 and maxWidth
    /// 100: "re-" at width 10 fits, and "report-" at 25 reaches 105, so left is "re-" and right is
    /// "porting". If spelling is off or no prefix fits, left is empty and right is the whole text.
    /// </summary>
    public RTFTextSpell DoSpell(float currentWidth, float maxWidth, string culture)
    {
      RTFTextSpell spell = new RTFTextSpell();
      string left = string.Empty;
      string right = string.Empty;

      if (!_spellEnable)
      {
        return new RTFTextSpell(string.Empty, Text);
      }

      string[] syllables = Spell.Hypenate(culture, Text);

      for (int i = 1; i <= syllables.Length; i++)
      {
        string newRight = String.Join(string.Empty, syllables, i, syllables.Length - i);
        string newLeft = string.Concat(String.Join(string.Empty, syllables, 0, i), '-');

        float leftWidth = TextUtils.MeasureStringWidth(FontItem, newLeft);
        if ((currentWidth + leftWidth) > maxWidth)
          break;
        else
        { 
          left = newLeft;
          right = newRight;
        }
      }

      spell = new RTFTextSpell(left, right);
      if(String.IsNullOrEmpty(left))
      {
        spell = new RTFTextSpell(left, Text);
      }

      return spell;
    }

    public bool IsSpace()
    {
      return _text.Trim().Length == 0;
    }

    /// <summary>
    /// The first call also stores this run as word 0, so AddWord(b) on an empty list gives [this,
    /// b].
    /// </summary>
    public void AddWord(RTFText text)
    {
      if (_words.Count == 0)
      {
        _words.Add(this);
      }
      _words.Add(text);
    }
    /// <summary>
    /// Removes the same index from both lists, so it only works after MakeGroup has built the
    /// group.
    /// </summary>
    public void RemoveWord(int index)
    {
      _words.RemoveAt(index);
      _group.Items.RemoveAt(index);
    }
    public List<RTFText> GetWords()
    {
      return _words;
    }

    /// <summary>
    /// Places the label right after the group's last item at y 0; the first label keeps its own
    /// location. The group's width becomes the sum of item widths, and its height is taken from the
    /// label just added.
    /// </summary>
    private void AppendLabelToGroup(AbstractLabel lbl, AbstractGroup group)
    {
      if (group.Items.Count > 0)
      {
        lbl.Location = new PointF(group.Items.Last().X + group.Items.Last().Width, 0);
      }
      group.Items.Add(lbl);
      group.Size = new SizeF(AbstractComponent.SumWidth(group.Items), lbl.Height);
    }
    public AbstractLabel MakeLabel(RTFText text)
    {
      AbstractLabel lbl = new AbstractLabel(text.Text, new FontStyleInfo(text.FontItem));
      lbl.FontStyle.BackgroundColor = text.BackColor;
      lbl.FontStyle.ForegroundColor = text.ForeColor;
      lbl.Size = TextUtils.MeasureWord(lbl.Font, lbl.Text);
      return lbl;
    }

    /// <summary>
    /// Labels are appended to the stored group, which is not cleared first.
    /// </summary>
    public AbstractGroup MakeGroup()
    {
      if (_words.Count == 0)
      {
        _words.Add(this);
      }
      foreach (RTFText text in _words)
      {
        AbstractLabel lbl = MakeLabel(text);
        AppendLabelToGroup(lbl, _group);
      }
      return _group;
    }

    /// <summary>
    /// Labels are moved, not copied, into the left group while they fit. For example, with
    /// pageWidth 100, currentX 60 and label widths 20 and 30, the first fits (x 80) and the second
    /// would reach 110, so word 1 is split. If the split leaves no left part, every label already
    /// placed moves to the right group and the left group is emptied, sending the whole run to the
    /// next line.
    /// </summary>
    public AbstractGroup[] GetSpellingGroups(float currentX, float pageWidth, string culture)
    {
      AbstractGroup leftGroup = new AbstractGroup();
      AbstractGroup rightGroup = new AbstractGroup();

      int i = 0;
      for (; i < _group.Items.Count; i++)
      {
        AbstractLabel lbl = (AbstractLabel)_group.Items[i];
        if (currentX + lbl.Width > pageWidth)
        {
          break;
        }

        currentX += lbl.Width;
        leftGroup.Add(lbl);
      }
      if (i < _group.Items.Count)
      {
        AbstractLabel middleLbl = (AbstractLabel)_group.Items[i];
        RTFTextSpell spell = _words[i].DoSpell(currentX, pageWidth, culture);

        if (!String.IsNullOrEmpty(spell.LeftWord))
        {
          AbstractLabel lastLbl = (AbstractLabel)middleLbl.Clone();
          lastLbl.Text = spell.LeftWord.TrimEnd();
          lastLbl.Size = TextUtils.MeasureWord(lastLbl.Font, lastLbl.Text);
          AppendLabelToGroup(lastLbl, leftGroup);
        }
        else
        {
          for (int j = 0; j < leftGroup.Items.Count; j++)
          {
            AppendLabelToGroup((AbstractLabel)leftGroup.Items[j], rightGroup);
          }
          leftGroup.Items.Clear();
          leftGroup.Size = SizeF.Empty;
        }

        AbstractLabel nextLbl = (AbstractLabel)middleLbl.Clone();
        nextLbl.Text = spell.RightWord.TrimStart();
        nextLbl.Size = TextUtils.MeasureWord(nextLbl.Font, nextLbl.Text);
        // Resets the cloned label so that, when the right group is empty, it starts at x 0 instead
        // of its old position.
        nextLbl.Location = PointF.Empty;
        AppendLabelToGroup(nextLbl, rightGroup);
      }

      // Skips the split word; when every label fitted, i passes Count and the loop below does
      // nothing.
      i++;

      for (; i < _group.Items.Count; i++)
      {
        AbstractLabel lbl = (AbstractLabel)_group.Items[i];
        AppendLabelToGroup(lbl, rightGroup);
      }

      return new AbstractGroup[] { leftGroup, rightGroup };
    }

  }
}
