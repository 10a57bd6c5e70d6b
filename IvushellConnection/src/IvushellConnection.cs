/*
 * Attaches to a running shell object through COM late binding, registers a program name with it by
 * calling its Anmelden member, and then exposes the shell's session values through thin getters.
 * Only one instance exists per process. GetInstance creates it on first use, and the constructor
 * then works in a fixed order: it fetches the shell object, calls Anmelden, and reads server,
 * schema and password to build two connection strings that are cached for the object's lifetime.
 * Every other getter asks the shell again on each call. DemandSecurityPermissions does not use the
 * shell and only prints the outcome of a series of permission demands.
 */
using System;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;

namespace IvushellConnection
{

	public class IvushellConnection
	{
		/// <summary>
		/// Shared across the process and null until a constructor finishes without throwing, so a
		/// failed attach is tried again by the next GetInstance call.
		/// </summary>
		private static IvushellConnection instance;
		/// <summary>
		/// Set at the start of both constructors and never cleared, so any instance a caller can
		/// hold reports true from IsActive.
		/// </summary>
		private bool m_isRunning;
		/// <summary>
		/// Every shell call goes through this late-bound object, and members are looked up at run
		/// time, so a misspelled member name only fails when that call is made.
		/// </summary>
		private object m_IVUshell;
		/// <summary>
		/// Built once in the constructor; this is the form ending in Unicode=True.
		/// </summary>
		private string m_connection_string1;
		/// <summary>
		/// Built once from the same three values, in User Id, Password, Data Source order.
		/// </summary>
		private string m_connection_string2;

		/// <summary>
		/// Passes the fixed text "..." to Anmelden; otherwise the same as the one-argument
		/// constructor.
		/// </summary>
		private IvushellConnection()
		{
			m_isRunning = true;

			try
			{
				// Anmelden and every getter dereference m_IVUshell, so this lookup must come
				// first; an error here leaves the other fields unset and propagates to
				// GetInstance.
				m_IVUshell = Interaction.GetObject(null, "IVU\\IVUSHELL.SHELLZUANW");
				Anmelden("...");

				// For example, server S, schema A and password P give "Data Source=S; User ID=A;
				// pwd=P; Unicode=True". Each getter is its own COM call, so the two strings cost
				// six round trips, and later changes in the shell are not reflected here.
				m_connection_string1 = "Data Source=" + this.GetDbServer() + "; User ID=" + this.GetDbDShema() + "; pwd=" + this.GetDbPwd() + "; Unicode=True";
				// The same inputs give "User Id=A;Password=P;Data Source=S".
				m_connection_string2 = "User Id=" + this.GetDbDShema() + ";Password=" + this.GetDbPwd() + ";Data Source=" + this.GetDbServer();
			}
			catch(Exception e)
			{
				// Rethrows the original exception with its stack intact, so the assignment in
				// GetInstance never happens and instance stays null.
				throw;
			}
		}

		private IvushellConnection(string programm)
		{
			m_isRunning = true;

			try
			{
				m_IVUshell = Interaction.GetObject(null, "IVU\\IVUSHELL.SHELLZUANW");
				// Runs before the strings are built, so the shell already has the caller's program
				// name when the database values are read.
				Anmelden(programm);

				m_connection_string1 = "Data Source=" + this.GetDbServer() + "; User ID=" + this.GetDbDShema() + "; pwd=" + this.GetDbPwd() + "; Unicode=True";
				m_connection_string2 = "User Id=" + this.GetDbDShema() + ";Password=" + this.GetDbPwd() + ";Data Source=" + this.GetDbServer();
			}
			catch(Exception e)
			{
				throw;
			}
		}

		/// <summary>
		/// Calls the shell's Anmelden member with one argument and converts the result to Int64; a
		/// result that cannot be converted makes Conversions.ToLong throw InvalidCastException.
		/// </summary>
		private Int64 Anmelden(string programm)
		{
			Object[] arguments = new Object[1];
			{
				arguments[0] = programm;
				var target = m_IVUshell;
				var memberName = "Anmelden";
				var callArguments = arguments;
				// Tells the late binder it may write the single argument back if the member takes
				// it by reference.
				bool[] copyBack = new bool[] { true};
				var result = NewLateBinding.LateGet(target, null, memberName, callArguments, null, null, copyBack);
				// A flag still set after the call means a value was copied back into
				// callArguments, which is then converted to string.
				if (copyBack[0])
					programm = (string) (Conversions.ChangeType(callArguments[0], typeof(string)));
				return Conversions.ToLong(result);
			}
		}

		/// <summary>
		/// Returns any existing instance, even one created by the overload that takes a program
		/// name.
		/// </summary>
		public static IvushellConnection GetInstance() // Singleton-Pattern
		{
			if (instance == null)
				instance = new IvushellConnection();
			return instance;
		}

		/// <summary>
		/// The programm argument only counts on the first successful call; once instance is set it
		/// is ignored.
		/// </summary>
		public static IvushellConnection GetInstance(string programm) // Singleton-Pattern
		{
			if (instance == null)
				instance = new IvushellConnection(programm);
			return instance;
		}

		public bool IsActive()
		{
			return m_isRunning;
		}

		/// <summary>
		/// Each getter asks the shell for a member by name through NewLateBinding.LateGet with no
		/// arguments, which reaches either a property or a parameterless method, and turns the
		/// result into a string with Conversions.ToString.
		/// </summary>
		public string GetDbDShema()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetDatenbankSchema", new object[] { }, null, null, null));
		}

		public string GetLanguage()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetSprache", new object[] { }, null, null, null));
		}

		/// <summary>
		/// Returned as a string whatever type the shell hands back, because of the
		/// Conversions.ToString call.
		/// </summary>
		public string GetLanguageNr()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetSpracheNr", new object[] { }, null, null, null));
		}

		public string GetSessionNr()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetSessionNr", new object[] { }, null, null, null));
		}

		/// <summary>
		/// Unlike the others, this reads a member named "ProduktNr", with no Get prefix.
		/// </summary>
		public string GetProductNr()
		{
            return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "ProduktNr", new object[] { }, null, null, null));
        }

		public string GetProgramName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetProgrammName", new object[] { }, null, null, null));
		}

		public string GetTempPath()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetTempPfad", new object[] { }, null, null, null));
		}

		public string GetDbServer()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetDatenbankServer", new object[] { }, null, null, null));
		}

		public string GetDbPwd()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetDatenbankPasswort", new object[] { }, null, null, null));
		}

		public string GetCompanyNr()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBetriebsNr", new object[] { }, null, null, null));
		}

		public string GetCompanyName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBetriebsName", new object[] { }, null, null, null));
		}

		public string GetCompanyLangName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBetriebsLangName", new object[] { }, null, null, null));
		}

		public string GetUserNr()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBenutzerNr", new object[] { }, null, null, null));
		}

		public string GetUserName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBenutzerName", new object[] { }, null, null, null));
		}

		public string GetUserPwd()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBenutzerPasswort", new object[] { }, null, null, null));
		}

		public string GetUserShortName()
		{
			return Conversions.ToString(NewLateBinding.LateGet(m_IVUshell, null, "GetBenutzerKuerzel", new object[] { }, null, null, null));
		}

		/// <summary>
		/// Returns the value cached at construction, not a fresh read from the shell.
		/// </summary>
		public string GetConnectionString()
		{
			return m_connection_string1;
		}

		/// <summary>
		/// Same as GetConnectionString: a value fixed at construction.
		/// </summary>
		public string GetOraConnectionString()
		{
			return m_connection_string2;
		}

		/// <summary>
		/// Needs neither an instance nor the shell; it demands each SecurityPermissionFlag in turn
		/// and prints whether the demand held.
		/// </summary>
		public static void DemandSecurityPermissions()
		{
			Console.WriteLine("\nExecuting DemandSecurityPermissions.\n");

			// Each demand has its own try, so a failure for one flag is printed and the remaining
			// flags are still checked.
			try
			{
				var spAssertion = new SecurityPermission(SecurityPermissionFlag.Assertion);
				{
					Console.WriteLine("Demanding SecurityPermissionFlag.Assertion");
					// Demand throws when some caller on the stack lacks the permission; the catch
					// turns that exception into a console line instead of ending the method.
					spAssertion.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.Assertion succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.Assertion failed: " + ex.Message));
            }

			try
			{
				var spControlAppDomain = new
					SecurityPermission(SecurityPermissionFlag.ControlAppDomain);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.ControlAppDomain");
					spControlAppDomain.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.ControlAppDomain succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.ControlAppDomain failed: " + ex.Message));
			}

			try
			{
				var spControlDomainPolicy = new
					SecurityPermission(SecurityPermissionFlag.ControlDomainPolicy);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.ControlDomainPolicy");
					spControlDomainPolicy.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.ControlDomainPolicy succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.ControlDomainPolicy failed: " + ex.Message));
			}

			try
			{
				var spControlEvidence = new
					SecurityPermission(SecurityPermissionFlag.ControlEvidence);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.ControlEvidence");
					spControlEvidence.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.ControlEvidence succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.ControlEvidence failed: " + ex.Message));
			}

			try
			{
				var spControlPolicy = new
					SecurityPermission(SecurityPermissionFlag.ControlPolicy);
				{
					Console.WriteLine("Demanding SecurityPermissionFlag.ControlPolicy");
					spControlPolicy.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.ControlPolicy succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.ControlPolicy failed: " + ex.Message));
			}

			try
			{
				var spControlPrincipal = new
					SecurityPermission(SecurityPermissionFlag.ControlPrincipal);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.ControlPrincipal");
					spControlPrincipal.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.ControlPrincipal succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.ControlPrincipal failed: " + ex.Message));
			}

			try
			{
				var spControlThread = new
					SecurityPermission(SecurityPermissionFlag.ControlThread);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.ControlThread");
					spControlThread.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.ControlThread succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.ControlThread failed: " + ex.Message));
			}

			try
			{
				// Demanded in the same pattern as the flags before it; the order only decides the
				// order of the printed lines.
				var spExecution = new SecurityPermission(SecurityPermissionFlag.Execution);
				{
					Console.WriteLine("Demanding SecurityPermissionFlag.Execution");
					spExecution.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.Execution succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.Execution failed: " + ex.Message));
			}

			try
			{
				var spInfrastructure = new
					SecurityPermission(SecurityPermissionFlag.Infrastructure);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.Infrastructure");
					spInfrastructure.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.Infrastructure succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.Infrastructure failed: " + ex.Message));
			}

			try
			{
				var spRemoting = new
					SecurityPermission(SecurityPermissionFlag.RemotingConfiguration);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.RemotingConfiguration");
					spRemoting.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.RemotingConfiguration succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.RemotingConfiguration failed: " + ex.Message));
			}

			try
			{
				var spSerialFormatter = new
					SecurityPermission(SecurityPermissionFlag.SerializationFormatter);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.SerializationFormatter");
					spSerialFormatter.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.SerializationFormatter succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.SerializationFormatter failed: " + ex.Message));
			}

			try
			{
				var spSkipVerification = new
					SecurityPermission(SecurityPermissionFlag.SkipVerification);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.SkipVerification");
					spSkipVerification.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.SkipVerification succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.SkipVerification failed: " + ex.Message));
			}

			try
			{
				var spUnmanagedCode = new
					SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				{
					Console.WriteLine(
						"Demanding SecurityPermissionFlag.UnmanagedCode");
					// Last demand in the sequence; the method returns normally whatever the
					// outcomes were, so callers get no result except the console output.
					spUnmanagedCode.Demand();
					Console.WriteLine(
						"Demand for SecurityPermissionFlag.UnmanagedCode succeeded.");
				}
			}
			catch(Exception ex)
			{
				Console.WriteLine(
					("Demand for SecurityPermissionFlag.UnmanagedCode failed: " + ex.Message));
			}
		}

	}
}
