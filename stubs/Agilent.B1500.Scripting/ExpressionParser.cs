// Stand-in for the maker's Agilent.B1500.Scripting assembly: the parser of script expressions.
using System.Collections.Generic;
using System.Globalization;

using Agilent.B1500.Scripting.ServiceInterface;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// Parses expressions of numbers (1E-6), "strings", names (Id, @L1G), calls NAME(args),
	/// unary minus, + - * / and parentheses.
	/// </summary>
	public class ExpressionParser
	{
		private string text;
		private int position;

		public ExpressionParser()
		{
		}

		/// <exception cref="ScriptingException">The text is not a valid expression.</exception>
		public Expression Parse(string text, IIdentifiableScriptObjectPool pool)
		{
			if (text == null)
			{
				throw new ScriptingException("No expression.");
			}
			this.text = text;
			this.position = 0;

			Expression.Node root = this.ParseSum();
			this.SkipBlanks();
			if (this.position < this.text.Length)
			{
				throw this.Error("Unexpected '" + this.text[this.position] + "'");
			}
			return new Expression(root, pool);
		}

		private Expression.Node ParseSum()
		{
			Expression.Node node = this.ParseProduct();
			while (this.Peek() == '+' || this.Peek() == '-')
			{
				char op = this.text[this.position++];
				node = new Expression.Operation(op, node, this.ParseProduct());
			}
			return node;
		}

		private Expression.Node ParseProduct()
		{
			Expression.Node node = this.ParseUnary();
			while (this.Peek() == '*' || this.Peek() == '/')
			{
				char op = this.text[this.position++];
				node = new Expression.Operation(op, node, this.ParseUnary());
			}
			return node;
		}

		private Expression.Node ParseUnary()
		{
			if (this.Peek() == '-')
			{
				this.position++;
				return new Expression.Negation(this.ParseUnary());
			}
			if (this.Peek() == '+')
			{
				this.position++;
				return this.ParseUnary();
			}
			return this.ParsePrimary();
		}

		private Expression.Node ParsePrimary()
		{
			char c = this.Peek();
			if (c == '(')
			{
				this.position++;
				Expression.Node inner = this.ParseSum();
				this.Expect(')');
				return inner;
			}
			if (char.IsDigit(c) || c == '.')
			{
				return new Expression.Literal(new NumericType(this.ReadNumber()));
			}
			if (c == '"')
			{
				int end = this.text.IndexOf('"', this.position + 1);
				if (end < 0)
				{
					throw this.Error("Unterminated string");
				}
				string value = this.text.Substring(this.position + 1, end - this.position - 1);
				this.position = end + 1;
				return new Expression.Literal(new StringType(value));
			}
			if (IsNameStart(c))
			{
				int start = this.position;
				while (this.position < this.text.Length && IsNamePart(this.text[this.position]))
				{
					this.position++;
				}
				string name = this.text.Substring(start, this.position - start);
				if (this.Peek() != '(')
				{
					return new Expression.Name(name);
				}
				this.position++;
				List<Expression.Node> args = new List<Expression.Node>();
				if (this.Peek() != ')')
				{
					args.Add(this.ParseSum());
					while (this.Peek() == ',')
					{
						this.position++;
						args.Add(this.ParseSum());
					}
				}
				this.Expect(')');
				return new Expression.Call(name, args.ToArray());
			}
			throw this.Error(c == '\0' ? "Unexpected end of expression" : "Unexpected '" + c + "'");
		}

		private double ReadNumber()
		{
			int start = this.position;
			while (this.position < this.text.Length && (char.IsDigit(this.text[this.position]) || this.text[this.position] == '.'))
			{
				this.position++;
			}
			if (this.position < this.text.Length && (this.text[this.position] == 'e' || this.text[this.position] == 'E'))
			{
				this.position++;
				if (this.position < this.text.Length && (this.text[this.position] == '+' || this.text[this.position] == '-'))
				{
					this.position++;
				}
				while (this.position < this.text.Length && char.IsDigit(this.text[this.position]))
				{
					this.position++;
				}
			}
			string number = this.text.Substring(start, this.position - start);
			double value;
			if (!double.TryParse(number, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
			{
				throw this.Error("Bad number '" + number + "'");
			}
			return value;
		}

		private static bool IsNameStart(char c)
		{
			return char.IsLetter(c) || c == '_' || c == '@';
		}

		private static bool IsNamePart(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_' || c == '@';
		}

		/// <summary>
		/// Skips blanks and gives the next character, '\0' at the end.
		/// </summary>
		private char Peek()
		{
			this.SkipBlanks();
			return this.position < this.text.Length ? this.text[this.position] : '\0';
		}

		private void SkipBlanks()
		{
			while (this.position < this.text.Length && char.IsWhiteSpace(this.text[this.position]))
			{
				this.position++;
			}
		}

		private void Expect(char c)
		{
			if (this.Peek() != c)
			{
				throw this.Error("'" + c + "' expected");
			}
			this.position++;
		}

		private ScriptingException Error(string what)
		{
			return new ScriptingException(what + " at " + (this.position + 1) + " in expression \"" + this.text + "\".");
		}
	}
}
