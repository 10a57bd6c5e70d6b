/*
 * An action that the report framework's SVG engine writes on an element: the "ac" attribute lists
 * the actions' codes and the "ap" attribute their parameters. Both are lists separated by "|"; in
 * "ap" an empty segment closes the parameters of one action, so ac="1|2" with ap="N1|N2||N3"
 * gives action 1 with N1 and N2, and action 2 with N3.
 */
using System.Collections.Generic;

namespace Velberel.Svg
{
    public class SvgAction
    {
        private const char SEPARATOR = '|';

        public SvgAction(List<string> actionParameters)
        {
            this.ActionParameters = actionParameters;
        }

        /// <summary>
        /// The component codes the action works on.
        /// </summary>
        public List<string> ActionParameters { get; private set; }

        /// <summary>
        /// Reads the actions of the "ac" and "ap" attributes; no "ac" gives an empty list.
        /// </summary>
        public static List<SvgAction> Parse(string actionCodes, string actionParameters)
        {
            List<SvgAction> actions = new List<SvgAction>();
            if (string.IsNullOrEmpty(actionCodes))
            {
                return actions;
            }

            string[] codes = actionCodes.Split(SEPARATOR);
            string[] parameters = (actionParameters ?? string.Empty).Split(SEPARATOR);
            int index = 0;
            for (int action = 0; action < codes.Length; action++)
            {
                List<string> actionParams = new List<string>();
                while (index < parameters.Length && parameters[index].Length > 0)
                {
                    actionParams.Add(parameters[index]);
                    index++;
                }
                // skips the empty segment that closes this action's parameters
                index++;
                actions.Add(new SvgAction(actionParams));
            }
            return actions;
        }
    }
}
