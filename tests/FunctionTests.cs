/*
 * Exercises Function's ComboBox and message helpers on a two-row table whose Name and Code columns
 * serve as display and value members.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Xunit;
namespace Sys.Tests
{
	public class FunctionTests
	{
		private static DataTable Table()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Code", typeof(int));
			dt.Rows.Add("甲", 1);
			dt.Rows.Add("乙", 2);
			return dt;
		}

		private static ComboBox Combo()
		{
			// Binding through DataSource needs a BindingContext, which a ComboBox outside a form
			// lacks.
			ComboBox cmb = new ComboBox();
			cmb.BindingContext = new BindingContext();
			return cmb;
		}

		[Fact]
		public void ComboBoxBindDataPutsAllOrBlankFirst()
		{
			ComboBox cmb = new ComboBox();
			Function.ComboBoxBindData(cmb, Table(), true);
			Assert.Equal(new object[] { "全部", "甲", "乙" }, new object[] { cmb.Items[0], cmb.Items[1], cmb.Items[2] });
			Function.ComboBoxBindData(cmb, Table(), false);
			// Still three items after a second call, so each call replaces the list instead of
			// appending.
			Assert.Equal(3, cmb.Items.Count);
			Assert.Equal(" ", cmb.Items[0]);
		}

		[Fact]
		public void SetComboDataAddsAllRowWithStringOrIntValue()
		{
			ComboBox cmb = Combo();
			DataTable dt = Table();
			dt.Columns.Add("Text", typeof(string));
			// The all row takes the given value, a string for the string Text column and an int
			// for Code below, and it is selected first.
			Function.SetComboData(cmb, dt, "Name", "Text", true, "全部", "ALL");
			Assert.Equal("ALL", cmb.SelectedValue);
			Function.SetComboData(cmb, Table(), "Name", "Code", true, "全部", -1);
			Assert.Equal(3, cmb.Items.Count);
			Assert.Equal(-1, cmb.SelectedValue);
			Assert.Equal("全部", cmb.Text);
		}

		[Fact]
		public void SetComboDataAddsBlankRowAndKeepsMissingOldName()
		{
			ComboBox cmb = Combo();
			// With no text or value given, a blank first row whose value is DBNull is added and
			// selected.
			Function.SetComboData(cmb, Table(), "Name", "Code", true);
			Assert.Equal(3, cmb.Items.Count);
			Assert.Equal(DBNull.Value, cmb.SelectedValue);

			DataTable dt = Table();
			// 丙 is missing from the table, so SetComboData adds it to the caller's table right
			// after the blank row; 乙 is already present and adds nothing.
			Function.SetComboData(cmb, dt, "Name", "Name", true, "丙");
			Assert.Equal(4, dt.Rows.Count);
			Assert.Equal("丙", dt.Rows[1][0]);

			dt = Table();
			Function.SetComboData(cmb, dt, "Name", "Name", true, "乙");
			Assert.Equal(3, dt.Rows.Count);
		}

		[Fact]
		public void SetComboDataLeavesEmptyTableUnbound()
		{
			ComboBox cmb = Combo();
			DataTable dt = Table();
			dt.Rows.Clear();
			// An empty table stays unbound and gets no all row.
			Function.SetComboData(cmb, dt, "Name", "Code", true, "全部", 0);
			Assert.Null(cmb.DataSource);
			Assert.Equal(0, dt.Rows.Count);
		}

		[Fact]
		public void SetComBoxSelectValueSelectsMatchingRow()
		{
			ComboBox cmb = Combo();
			Function.SetComboData(cmb, Table(), "Name", "Code", false);
			// " 2 " still matches Code 2, at index 1 because no leading row was added; an empty
			// value keeps the selection.
			Function.SetComBoxSelectValue(cmb, "Code", " 2 ");
			Assert.Equal(1, cmb.SelectedIndex);
			Function.SetComBoxSelectValue(cmb, "Code", "");
			Assert.Equal(1, cmb.SelectedIndex);
		}

		[Fact]
		public void SetMessageBoxShowsTitleThenFocusesControl()
		{
			Form form = new Form();
			TextBox text = new TextBox();
			Button button = new Button();
			form.Controls.Add(text);
			form.Controls.Add(button);
			form.Show();
			button.Focus();
			string title = null;
			Timer timer = new Timer();
			timer.Interval = 200;
			// SetMessageBox blocks until its box closes; this tick closes it unless the test form
			// is still last, and records the box title.
			timer.Tick += delegate
			{
				Form box = Application.OpenForms[Application.OpenForms.Count - 1];
				if (box != form)
				{
					title = box.Text;
					box.Close();
				}
			};
			timer.Start();
			Function.SetMessageBox(text, "已保存");
			timer.Stop();
			Assert.Equal("信息提示 ！", title);
			Assert.True(text.Focused);
			form.Close();
		}
	}
}
