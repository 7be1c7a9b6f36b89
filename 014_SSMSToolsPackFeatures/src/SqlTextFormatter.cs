/*
 * Formats T-SQL text in the active editor document, driven by the settings object returned by
 * TextFormatSettings.a(). LoadTokenTypes maps the names of the ScriptDom token-type enum to their
 * values and caches selected token types. BuildKeywordIndex groups the active keywords by initial;
 * RebuildKeywordIndex runs it behind a wait dialog. FormatActiveDocument picks the selection or
 * the whole document, passes the text through f, and either reports parse errors or replaces the
 * text inside an undo context. Each member wraps its body in a LoggingAspects handler, and
 * OnException's FlowBehavior decides whether an exception is swallowed or rethrown.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using SSMSToolsPackFeatures.TextFormat;

[ComVisible(false)]
public partial class SqlTextFormatter : Quad
{
	/// <summary>
	/// Maps each enum member name to its int value. LoadTokenTypes writes into it with the indexer
	/// and never creates it, so it must already exist when that method runs.
	/// </summary>
	private Dictionary<string, int> tokenTypesByName;

	/// <summary>
	/// This and the other token-type fields are resolved by name in LoadTokenTypes and keep their
	/// default value until it runs.
	/// </summary>
	private TSqlTokenType moneyLiteralTokenType;

	private TSqlTokenType binaryLiteralTokenType;

	private TSqlTokenType octalLiteralTokenType;

	private TSqlTokenType identifierOrValueExpressionTokenType;

	private TSqlTokenType columnTokenType;

	private TSqlTokenType assemblyHintTokenType;

	private TSqlTokenType indexTokenType;

	private TSqlTokenType indexHintTokenType;

	private TSqlTokenType commitTokenType;

	private TSqlTokenType rollbackTokenType;

	/// <summary>
	/// Maps an upper-case initial to the upper-cased active keywords that start with it.
	/// BuildKeywordIndex replaces the whole dictionary.
	/// </summary>
	private Dictionary<char, List<string>> keywordsByInitial;

	static SqlTextFormatter()
	{
		// Runs before the first use of LoggingAspects.b below.
		LoggingAspects.a();
		MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
		LoggingAspects.b.OnEntry(args);
		try
		{
			// Stores a settings context entry whose key and value both come from resource strings.
			TextFormatSettings.a().Context[ResourceStringLoader.GetString(13719)] = ResourceStringLoader.GetString(13721);
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.b.OnException(args);
			// Continue and Return swallow the exception. ThrowException throws whatever the
			// handler left in args.Exception. Any other value rethrows the original exception and
			// keeps its stack trace.
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.b.OnExit(args);
		}
	}

	private void LoadTokenTypes()
	{
		MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
		LoggingAspects.f.OnEntry(args);
		try
		{
			Type typeFromHandle = typeof(TSqlTokenType);
			Array values = Enum.GetValues(typeFromHandle);
			// The indexer assignment overwrites on a repeated name. If two enum members share a
			// value, Enum.GetName returns just one name for it, so only that name is stored.
			for (int i = 0; i < values.Length; i++)
			{
				int num = (int)values.GetValue(i);
				string text = Enum.GetName(typeFromHandle, num);
				tokenTypesByName[text] = num;
			}
			// A name that is absent from the loaded enum makes the indexer throw
			// KeyNotFoundException, which the aspect's OnException then handles. Fields assigned
			// before that point keep their new values.
			moneyLiteralTokenType = (TSqlTokenType)tokenTypesByName["MoneyLiteral"];
			binaryLiteralTokenType = (TSqlTokenType)tokenTypesByName["BinaryLiteral"];
			octalLiteralTokenType = (TSqlTokenType)tokenTypesByName["OctalLiteral"];
			identifierOrValueExpressionTokenType = (TSqlTokenType)tokenTypesByName["IdentifierOrValueExpression"];
			columnTokenType = (TSqlTokenType)tokenTypesByName["Column"];
			assemblyHintTokenType = (TSqlTokenType)tokenTypesByName["AssemblyHint"];
			indexTokenType = (TSqlTokenType)tokenTypesByName["Index"];
			indexHintTokenType = (TSqlTokenType)tokenTypesByName["IndexHint"];
			commitTokenType = (TSqlTokenType)tokenTypesByName["Commit"];
			rollbackTokenType = (TSqlTokenType)tokenTypesByName["Rollback"];
			return;
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.f.OnException(args);
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.f.OnExit(args);
		}
	}

	public override ApplicationSettingsBase Settings
	{
		get
		{
			// Stays null if the handler swallows an exception, so callers can receive null.
			ApplicationSettingsBase settings = null;
			MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
			LoggingAspects.h.OnEntry(args);
			try
			{
				settings = TextFormatSettings.a();
			}
			catch (Exception exception)
			{
				args.Exception = exception;
				LoggingAspects.h.OnException(args);
				switch (args.FlowBehavior)
				{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					args.Exception = null;
					break;
				case FlowBehavior.ThrowException:
					throw args.Exception;
				default:
					throw;
				}
			}
			finally
			{
				LoggingAspects.h.OnExit(args);
			}
			return settings;
		}
	}

	private bool RebuildKeywordIndex()
	{
		bool result = false;
		MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
		LoggingAspects.n.OnEntry(args);
		try
		{
			// The dialog runs BuildKeywordIndex. Only an OK result triggers the follow-up call,
			// which passes the ColorResolver flag and its negation. The method still returns true
			// when the dialog ends without OK.
			using (WaitDialog waitDialog = new WaitDialog(new Action(BuildKeywordIndex)))
			{
				if (waitDialog.ShowDialog() == DialogResult.OK)
				{
					bool flag = ColorResolver.e();
					base.Third.ac.e(flag, !flag);
				}
			}
			result = true;
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.n.OnException(args);
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.n.OnExit(args);
		}
		return result;
	}

	private bool FormatActiveDocument()
	{
		MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
		LoggingAspects.p.OnEntry(args);
		try
		{
			// Returns false without touching the text when formatting is disabled, when none of
			// the three formatting options is on, or when there is no active document.
			if (!TextFormatSettings.a().Enabled
				|| (!TextFormatSettings.a().FormatDatabaseObjects && !TextFormatSettings.a().FormatKeywords && !TextFormatSettings.a().AddSemicolonsToStatements)
				|| base.Third.q.ActiveDocument == null)
			{
				return false;
			}
			TextDocument document = Dyad.First(base.Third.q.ActiveWindow);
			if (document == null)
			{
				return false;
			}
			EditPoint startPoint;
			EditPoint endPoint;
			// With an empty selection the whole document is formatted. Otherwise the range runs
			// from the anchor to the caret, which may come before the anchor.
			if (document.Selection.Text.Length == 0)
			{
				startPoint = document.StartPoint.CreateEditPoint();
				endPoint = document.EndPoint.CreateEditPoint();
			}
			else
			{
				startPoint = document.Selection.AnchorPoint.CreateEditPoint();
				endPoint = document.Selection.ActivePoint.CreateEditPoint();
			}
			if (TextFormatSettings.a().ShowLongDurationWarning && Math.Abs(endPoint.Line - startPoint.Line) > ResourceLookup.GetIntAt(104))
			{
				string warning = string.Concat(ResourceStringLoader.GetString(13484), Environment.NewLine, ResourceStringLoader.GetString(14168), Environment.NewLine, ResourceStringLoader.GetString(14201));
				if (MessageBox.Show(warning, ResourceStringLoader.GetString(14083), MessageBoxButtons.YesNo, (MessageBoxIcon)ResourceLookup.GetIntAt(43)) != DialogResult.Yes)
				{
					return false;
				}
			}
			string text = startPoint.GetText(endPoint);
			IList<ParseError> errors;
			string errorText = "";
			// The caret position is saved before the text changes so that it can be restored after
			// the replacement.
			int line = document.Selection.ActivePoint.Line;
			int offset = document.Selection.ActivePoint.LineCharOffset;
			text = f(text, out errors);
			// One line per error is built, with line, column and message. If the user answers Yes,
			// the caret jumps to the first error. Either way the document is left unchanged and
			// the method returns false.
			if (errors.Count > 0)
			{
				foreach (ParseError error in errors)
				{
					errorText = string.Concat(errorText, ResourceStringLoader.GetString(14116), error.Line.ToString(), ResourceStringLoader.GetString(14125), error.Column.ToString(), ResourceStringLoader.GetString(14134), error.Message, Environment.NewLine);
				}
				string message = string.Concat(ResourceStringLoader.GetString(14272), Environment.NewLine, errorText, Environment.NewLine, ResourceStringLoader.GetString(14310));
				if (MessageBox.Show(message, ResourceStringLoader.GetString(14083), MessageBoxButtons.YesNo, (MessageBoxIcon)ResourceLookup.GetIntAt(30)) == DialogResult.Yes)
				{
					document.Selection.MoveToLineAndOffset(errors[0].Line, errors[0].Column, false);
				}
				return false;
			}
			// Any undo context that is already open is closed first, so the replacement is
			// recorded in a new, separately named context.
			if (base.Third.q.UndoContext.IsOpen)
			{
				base.Third.q.UndoContext.Close();
			}
			base.Third.q.UndoContext.Open(ResourceStringLoader.GetString(14331), false);
			// The old range is replaced with the formatted text, and the autoformat option lets
			// the editor format the inserted text too.
			startPoint.ReplaceText(endPoint, text, (int)vsEPReplaceTextOptions.vsEPReplaceTextAutoformat);
			// The caret goes back to the saved line and offset. If the lines changed length, it
			// can land on different text.
			document.Selection.MoveToLineAndOffset(line, offset, false);
			if (base.Third.q.UndoContext.IsOpen)
			{
				base.Third.q.UndoContext.Close();
			}
			return true;
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.p.OnException(args);
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				return false;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.p.OnExit(args);
		}
	}

	/// <summary>
	/// Adds statements depth-first: each parent comes before its nested statements. A statement
	/// reachable through two properties is added twice. Sibling order follows reflection's property
	/// order, which .NET does not guarantee.
	/// </summary>
	private void CollectStatements(TSqlStatement statement, List<TSqlStatement> statements)
	{
		Arguments<TSqlStatement, List<TSqlStatement>> arguments = new Arguments<TSqlStatement, List<TSqlStatement>>();
		arguments.Arg0 = statement;
		arguments.Arg1 = statements;
		MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
		LoggingAspects.t.OnEntry(args);
		try
		{
			if (statement == null)
			{
				return;
			}
			statements.Add(statement);
			PropertyInfo[] properties = statement.GetType().GetProperties((BindingFlags)ResourceLookup.GetIntAt(22));
			for (int i = 0; i < properties.Length; i++)
			{
				PropertyInfo property = properties[i];
				// Only properties typed exactly as TSqlStatement, as a subclass of it, or exactly
				// as StatementList are followed.
				if (property.PropertyType != typeof(TSqlStatement)
					&& !property.PropertyType.IsSubclassOf(typeof(TSqlStatement))
					&& property.PropertyType != typeof(StatementList))
				{
					continue;
				}
				object value = property.GetValue(statement, null);
				if (value == null)
				{
					continue;
				}
				if (property.PropertyType == typeof(StatementList))
				{
					// Each child in a statement list is collected in list order before the loop
					// moves to the next property.
					foreach (TSqlStatement child in (value as StatementList).Statements)
					{
						CollectStatements(child, statements);
					}
					continue;
				}
				CollectStatements(value as TSqlStatement, statements);
			}
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.t.OnException(args);
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.t.OnExit(args);
		}
	}

	/// <summary>
	/// Returns the token it is given. If the handler swallows an exception, it returns null
	/// instead.
	/// </summary>
	private TSqlParserToken QualifyToken(TSqlParserToken token)
	{
		TSqlParserToken result = null;
		Arguments<TSqlParserToken> arguments = new Arguments<TSqlParserToken>();
		arguments.Arg0 = token;
		MethodExecutionArgs args = new MethodExecutionArgs(null, arguments);
		LoggingAspects.v.OnEntry(args);
		try
		{
			if (!TextFormatSettings.a().FullyQualifyKeywords)
			{
				result = token;
			}
			else if (token.TokenType == columnTokenType)
			{
				result = token;
			}
			else if (token.TokenType == indexTokenType)
			{
				result = token;
			}
			else if (token.TokenType == commitTokenType)
			{
				result = token;
			}
			else
			{
				result = token;
			}
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.v.OnException(args);
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.v.OnExit(args);
		}
		return result;
	}

	internal void BuildKeywordIndex()
	{
		MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
		LoggingAspects.z.OnEntry(args);
		try
		{
			// The initial capacity is the keyword count, although the number of distinct initials
			// is usually smaller.
			keywordsByInitial = new Dictionary<char, List<string>>(TextFormatSettings.a().ActiveKeyWords.Count);
			foreach (string text in TextFormatSettings.a().ActiveKeyWords)
			{
				// An empty keyword string would throw here, and the loop would stop with the index
				// partly built.
				char c = char.ToUpper(text[0]);
				if (!keywordsByInitial.ContainsKey(c))
				{
					keywordsByInitial.Add(c, new List<string>());
				}
				// Keywords are stored upper-cased, and duplicates are kept.
				keywordsByInitial[c].Add(text.ToUpper());
			}
			// Every character code in this inclusive range gets a list, even an empty one. Lookups
			// by any of these initials then find a key instead of failing.
			for (int i = ResourceLookup.GetIntAt(69); i <= ResourceLookup.GetIntAt(89); i++)
			{
				char initial = (char)i;
				if (!keywordsByInitial.ContainsKey(initial))
				{
					keywordsByInitial.Add(initial, new List<string>());
				}
			}
			// One more character outside that range is given a list in the same way.
			if (!keywordsByInitial.ContainsKey((char)ResourceLookup.GetIntAt(86)))
			{
				keywordsByInitial.Add((char)ResourceLookup.GetIntAt(86), new List<string>());
			}
			return;
		}
		catch (Exception exception)
		{
			args.Exception = exception;
			LoggingAspects.z.OnException(args);
			switch (args.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				args.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw args.Exception;
			default:
				throw;
			}
		}
		finally
		{
			LoggingAspects.z.OnExit(args);
		}
	}
}
