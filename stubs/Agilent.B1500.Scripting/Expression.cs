// Stand-in for the maker's Agilent.B1500.Scripting assembly: a parsed script expression.
using Agilent.B1500.DataModels;
using Agilent.B1500.Scripting.ServiceInterface;

namespace Agilent.B1500.Scripting
{
	/// <summary>
	/// An expression made by <see cref="ExpressionParser"/>; names are looked up in its pool when it is evaluated.
	/// </summary>
	public class Expression
	{
		private readonly Node root;
		private readonly IIdentifiableScriptObjectPool pool;

		internal Expression(Node root, IIdentifiableScriptObjectPool pool)
		{
			this.root = root;
			this.pool = pool;
		}

		/// <summary>
		/// Evaluates the expression: a scalar comes back as a <see cref="NumericType"/> (an IQualifiedDouble),
		/// a vector as a <see cref="VectorDataType"/> (an IQualifiedDoubleVectorCollection).
		/// </summary>
		/// <exception cref="ScriptingException">An unknown name, a bad call or a bad operand.</exception>
		public object DoEvaluation()
		{
			return this.root.Evaluate(this.pool);
		}

		internal abstract class Node
		{
			public abstract ScriptDataType Evaluate(IIdentifiableScriptObjectPool pool);
		}

		internal sealed class Literal : Node
		{
			private readonly ScriptDataType value;

			public Literal(ScriptDataType value)
			{
				this.value = value;
			}

			public override ScriptDataType Evaluate(IIdentifiableScriptObjectPool pool)
			{
				return this.value;
			}
		}

		/// <summary>
		/// A name: a Constant gives its value, a Function is called without arguments.
		/// </summary>
		internal sealed class Name : Node
		{
			private readonly string name;

			public Name(string name)
			{
				this.name = name;
			}

			public override ScriptDataType Evaluate(IIdentifiableScriptObjectPool pool)
			{
				IdentifiableScriptObject obj = pool == null ? null : pool.QueryObject(this.name);
				Constant constant = obj as Constant;
				if (constant != null)
				{
					return constant.Value;
				}
				Function function = obj as Function;
				if (function != null)
				{
					return function.DoTypedEvaluation(new ScriptDataType[0]);
				}
				throw new ScriptingException("Undefined name: " + this.name);
			}
		}

		internal sealed class Call : Node
		{
			private readonly string name;
			private readonly Node[] args;

			public Call(string name, Node[] args)
			{
				this.name = name;
				this.args = args;
			}

			public override ScriptDataType Evaluate(IIdentifiableScriptObjectPool pool)
			{
				Function function = (pool == null ? null : pool.QueryObject(this.name)) as Function;
				if (function == null)
				{
					throw new ScriptingException("Undefined function: " + this.name);
				}
				ScriptDataType[] values = new ScriptDataType[this.args.Length];
				for (int i = 0; i < this.args.Length; i++)
				{
					values[i] = this.args[i].Evaluate(pool);
				}
				return function.DoTypedEvaluation(values);
			}
		}

		internal sealed class Negation : Node
		{
			private readonly Node operand;

			public Negation(Node operand)
			{
				this.operand = operand;
			}

			public override ScriptDataType Evaluate(IIdentifiableScriptObjectPool pool)
			{
				return Apply('-', new NumericType(0.0), this.operand.Evaluate(pool));
			}
		}

		internal sealed class Operation : Node
		{
			private readonly char op;
			private readonly Node left;
			private readonly Node right;

			public Operation(char op, Node left, Node right)
			{
				this.op = op;
				this.left = left;
				this.right = right;
			}

			public override ScriptDataType Evaluate(IIdentifiableScriptObjectPool pool)
			{
				return Apply(this.op, this.left.Evaluate(pool), this.right.Evaluate(pool));
			}
		}

		/// <summary>
		/// Applies + - * / to scalars, or element-wise when one or both operands are vectors.
		/// </summary>
		private static ScriptDataType Apply(char op, ScriptDataType left, ScriptDataType right)
		{
			NumericType leftScalar = left as NumericType;
			NumericType rightScalar = right as NumericType;
			VectorDataType leftVector = left as VectorDataType;
			VectorDataType rightVector = right as VectorDataType;

			if ((leftScalar == null && leftVector == null) || (rightScalar == null && rightVector == null))
			{
				throw new ScriptingException("The operator '" + op + "' needs numeric operands.");
			}
			if (leftScalar != null && rightScalar != null)
			{
				return new NumericType(Compute(op, leftScalar.Value, rightScalar.Value));
			}

			VectorDataType shape = leftVector != null ? leftVector : rightVector;
			if (leftVector != null && rightVector != null && !SameShape(leftVector, rightVector))
			{
				throw new ScriptingException("The operator '" + op + "' needs vectors of the same size.");
			}
			IQualifiedDouble[][] result = new IQualifiedDouble[shape.Count][];
			for (int step = 0; step < shape.Count; step++)
			{
				result[step] = new IQualifiedDouble[shape[step].Length];
				for (int point = 0; point < shape[step].Length; point++)
				{
					double a = leftVector != null ? leftVector[step][point].Value : leftScalar.Value;
					double b = rightVector != null ? rightVector[step][point].Value : rightScalar.Value;
					result[step][point] = new QualifiedDouble(Compute(op, a, b));
				}
			}
			return new NumericVector(result);
		}

		private static bool SameShape(VectorDataType a, VectorDataType b)
		{
			if (a.Count != b.Count)
			{
				return false;
			}
			for (int step = 0; step < a.Count; step++)
			{
				if (a[step].Length != b[step].Length)
				{
					return false;
				}
			}
			return true;
		}

		private static double Compute(char op, double a, double b)
		{
			switch (op)
			{
				case '+': return a + b;
				case '-': return a - b;
				case '*': return a * b;
				default: return a / b;
			}
		}
	}
}
