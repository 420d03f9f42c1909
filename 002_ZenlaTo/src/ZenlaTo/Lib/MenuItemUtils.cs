/*
 * Edits WinForms menus laid out as fixed items, then a "-" spacer item, then a changeable tail of
 * items below it. Most helpers scan children from the last index down to 1, so the item at index 0
 * is never examined. Every method wraps any failure in a new Exception that carries the method
 * name and keeps the cause as the inner exception.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZenlaTo.Lib
{
	/// <summary>
	/// Summary description for MenuItemUtils.
	/// </summary>
	public class MenuItemUtils
	{
		public static void ClearAllUpToSpacer(MenuItem menu)
		{
			try
			{
				// Removes tail items from the end until the spacer is reached. For example, [A,
				// "-", X, Y] becomes [A, "-"]. Without a spacer, everything except index 0 is
				// removed.
				for (int i=menu.MenuItems.Count-1; i > 0; i--)
				{
					if (menu.MenuItems[i].Text != "-")
						menu.MenuItems.RemoveAt(i);
					else
						break;
				}
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.ClearAllUpToSpacer; ERROR: ", e);
			}
		}
		public static void EnableAll(MainMenu mainMenu, bool enabled, bool recurse)
		{
			try
			{
				// Sets Enabled on each top-level menu itself; with recurse, EnableMenuItem also
				// walks every nested submenu.
				foreach (MenuItem menu in mainMenu.MenuItems)
				{
					menu.Enabled = enabled;
					if (recurse)
					{
						EnableMenuItem(menu, enabled, recurse);
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.EnableAll; ERROR: ", e);
			}
		}
		public static void EnableMenuItem(MenuItem menuItem, bool status, bool recurse)
		{
			try
			{
				foreach (MenuItem menu in menuItem.MenuItems)
				{
					menu.Enabled = status;
					if (recurse)
					{
						EnableMenuItem(menu, status, recurse);
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.EnableMenuItem; ERROR: ", e);
			}
		}
		public static void CheckMenuItems(MenuItem menuItem, bool check, bool recurse)
		{
			try
			{
				foreach (MenuItem menu in menuItem.MenuItems)
				{
					// Only leaf items that are not spacers get the check mark. Recursion still
					// visits every child.
					if ((menu.Text != "-") && (menu.MenuItems.Count <= 0)) // it has no sub-menus
					{
						menu.Checked = check;
					}
					if (recurse)
					{
						CheckMenuItems(menu, check, recurse);
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.CheckMenuItems; ERROR: ", e);
			}
		}
		public static void InsertMenuItemBelowSpacer(MenuItem parentMenu, string menuText)
		{
			try
			{
				MenuItem menuItem = new MenuItem();
				menuItem.Text = menuText;

				InsertMenuItemBelowSpacer(parentMenu, menuItem);
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer; ERROR: ", e);
			}
		}
		public static void InsertMenuItemBelowSpacer(MenuItem parentMenu, MenuItem menuItem)
		{
			try
			{
				ArrayList	tmpArray	= new ArrayList();
				// Moves the tail items into tmpArray, which holds them last-first. It then appends
				// the new item and re-adds the tail after Reverse restores its order. For example,
				// inserting N into [A, "-", X, Y] gives [A, "-", N, X, Y].
				for (int i=parentMenu.MenuItems.Count-1; i > 0; i--)
				{
					if (parentMenu.MenuItems[i].Text != "-")
					{
						tmpArray.Add(parentMenu.MenuItems[i]);
						parentMenu.MenuItems.RemoveAt(i);
					}
					else
						break;
				}
				parentMenu.MenuItems.Add(menuItem);
				tmpArray.Reverse();
				foreach (MenuItem obj in tmpArray)
				{
					parentMenu.MenuItems.Add(obj);
				}
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.InsertMenuItemBelowSpacer; ERROR: ", e);
			}
		}
		public static string GetSelectedMenuItemText(MenuItem parentMenu)
		{
			try
			{
				string	selectedValue = "";
				// Returns the text of the highest-index checked item, or "" if none is checked.
				for (int i=parentMenu.MenuItems.Count-1; i > 0; i--)
				{
					if (parentMenu.MenuItems[i].Checked)
					{
						selectedValue = parentMenu.MenuItems[i].Text;
						break;
					}
				}
				return selectedValue;
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItemText; ERROR: ", e);
			}
		}
		public static MenuItem GetSelectedMenuItem(MenuItem parentMenu)
		{
			try
			{
				MenuItem	returnMenuItem = new MenuItem();
				// There is no break here, so the lowest-index checked item above 0 wins. If
				// nothing is checked, the caller gets a fresh, unattached MenuItem rather than
				// null.
				for (int i=parentMenu.MenuItems.Count-1; i > 0; i--)
				{
					if (parentMenu.MenuItems[i].Checked)
					{
						returnMenuItem = parentMenu.MenuItems[i];
					}
				}
				return returnMenuItem;
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.GetSelectedMenuItem; ERROR: ", e);
			}
		}
		public static MenuItem GetMenuItem(MenuItem parentMenu, string menuItemText)
		{
			try
			{
				// Returns the highest-index match, or null if no item matches.
				for (int i=parentMenu.MenuItems.Count-1; i > 0; i--)
				{
					if (parentMenu.MenuItems[i].Text == menuItemText)
					{
						return parentMenu.MenuItems[i];
					}
				}
				return null;
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.GetMenuItem; ERROR: ", e);
			}
		}
		public static MenuItem DeleteSelectedMenuItem(MenuItem parentMenu)
		{
			try
			{
				int		i			= 0;
				// Removes only the highest-index checked item. The method then returns whatever
				// item is now last, or null if that item is the spacer.
				for (i=parentMenu.MenuItems.Count-1; i > 0; i--)
				{
					if (parentMenu.MenuItems[i].Checked)
					{
						parentMenu.MenuItems.RemoveAt(i);
						break;
					}
				}
				MenuItem menuItem   = parentMenu.MenuItems[parentMenu.MenuItems.Count-1];
				if (menuItem.Text != "-")
				{
					return menuItem;
				}
				return null;
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.DeleteSelectedMenuItem; ERROR: ", e);
			}
		}
		public static void DeleteMenuItem(MenuItem parentMenu, string text)
		{
			try
			{
				int		i			= 0;
				// Removes only the highest-index item whose text matches.
				for (i=parentMenu.MenuItems.Count-1; i > 0; i--)
				{
					if (parentMenu.MenuItems[i].Text == text)
					{
						parentMenu.MenuItems.RemoveAt(i);
						break;
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("ZenlaTo.Lib.MenuItemUtils.DeleteSelectedMenuItem; ERROR: ", e);
			}
		}
	}
}
