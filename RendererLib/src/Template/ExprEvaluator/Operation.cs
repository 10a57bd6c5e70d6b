/*
 * Builds a nested expression as text, where each sub-operation stands in its parent's text as a
 * numbered placeholder "(n)" in order of addition. Evaluation first evaluates every child
 * recursively and substitutes each result for its placeholder. The flattened string then goes to
 * Evaluator, with or without a variable dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RendererLib.Template.ExprEvaluator {
    public class Operation {
        List<Operation> _opList;
        StringBuilder _op;

        public Operation() {
            _opList = new List<Operation>();
            _op = new StringBuilder();
        }

        ~Operation() {
            _opList = null;
            _op = null;
        }

        /// <summary>
        /// Add a single character to operation
        /// </summary>
        /// <param name="chr">The character to add</param>
        public void Add(char chr) {
            _op.Append(chr);
        }

        /// <summary>
        /// Add another operation to operation
        /// </summary>
        /// <param name="operation">Operation to add</param>
        public void AddOperation(Operation operation) {
            // The placeholder number equals the child's index in _opList: the third child added
            // appears as "(2)".
            _op.AppendFormat("({0})", _opList.Count);
            _opList.Add(operation);
        }

        /// <summary>
        /// Evaluate operation
        /// </summary>
        /// <returns>The result of evaluation</returns>
        public string Evaluate() {
            StringBuilder op = new StringBuilder(_op.ToString());
            for (int i = 0; i < _opList.Count; i++) {
                // Children are reduced before their parent's text, so the innermost operations are
                // evaluated first.
                op = op.Replace(string.Format("({0})", i), _opList[i].Evaluate());
            }

            return new Evaluator().Evaluate(op.ToString());
        }

        public string Evaluate(Dictionary<string,string> vars) {
            StringBuilder op = new StringBuilder(_op.ToString());
            for (int i = 0; i < _opList.Count; i++) {
                op = op.Replace(string.Format("({0})", i), _opList[i].Evaluate(vars));
            }
            return Evaluator.Evaluate(op.ToString(), vars);
        }
    }
}
