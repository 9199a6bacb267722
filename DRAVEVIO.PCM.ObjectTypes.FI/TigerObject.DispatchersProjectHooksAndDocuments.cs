/*
 * Supplies a new transaction dispatcher, IEDUM dispatcher and IEDUM type-data broker on each
 * request, reacts to project lifecycle hooks, and builds the document and helper-program verbs
 * offered for an object. Two pieces of instance state link these methods. The first is the
 * type-data document cache keyed by object GUID, whose entries are nulled when a transaction
 * dispatcher is requested and when the configuration data server raises its resync-controls event.
 * The second is the list of SCL dispatcher temp folders, whose xml files are deleted and whose
 * list is reset on each dispatcher request. Of the project hooks only ProjectOpen acts, and only
 * in its post-hook phase.
 */
using System;
using System.Collections.Generic;
using System.IO;

using DRAVEVIO.PCM.Utility.Logging;
using DRAVEVIO.PCM.Data.EnumTypes;
using DRAVEVIO.PCM.Utility.Exceptions;
using DRAVEVIO.PCM.PCMInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Data.ParameterDataServer;
using DRAVEVIO.PCM.PCMInterfaces.Tools;
using DRAVEVIO.PCM.PCMInterfaces.Tools.PST;
using DRAVEVIO.PCM.PCMInterfaces.Tools.CRW;
using DRAVEVIO.PCM.Tools.ICMInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Connectivity;
using DRAVEVIO.PCM.PCMInterfaces.Connectivity.CDS;
using DRAVEVIO.PCM.PCMInterfaces.Connectivity.MemoryHandling;
using DRAVEVIO.PCM.PCMInterfaces.CDSInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.CMTInterfaces;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger.IEDUM;
using DRAVEVIO.PCM.PCMInterfaces.Tools.IEDUM;
using DRAVEVIO.PCM.Tools.ACTInterfaces;
using DRAVEVIO.PCM.Tools.LCT;
using DRAVEVIO.PCM.PCMInterfaces.Tools.MonitoringInterfaces;
using DRAVEVIO.PCM.PCMInterfaces.Tools.GDEInterfaces.GDECapability;
using DRAVEVIO.PCM.PCMInterfaces.Tools.DRInterfaces;
using DRAVEVIO.PCM.PCMConfigurationWizard;
using DRAVEVIO.PCM.ObjectTypes.FI.Tiger.ConPackUtilities;
using DRAVEVIO.PCM.PCMInterfaces.Tools.SMTInterfaces.SMTCapability;
using DRAVEVIO.PCM.PCMInterfaces.Communication;


namespace DRAVEVIO.PCM.ObjectTypes.FI
{
	public partial class TigerObject : GlobalizedObject, Tiger.IPropertyDescriptorBroker, IPCMObjectType_v3, IPCMStructureHooks, IDisposable, IPCMParameterDispatcherBrokerWithIedNso,
		IPCMParameterTypeDataBroker, IPCMParameterTypeDataInterfaceVersionBroker, IPCMSignalMonitoringDispatcherBroker, IPCMDRDispatcherBroker,
		IPCMConfigurationWizardBroker, IPCMParameterForCommunicationBroker, IPCMLanguageMappingBroker, IPCMParameterDispatcherInterfaceVersionBroker,
		IPCMACTDispatcherBroker, IPCMCDSDispatcherBroker, IPCMCDSTypeDataBroker, IPCMCommunicationMode_v2, ILCTDispatcherBroker, ICMTBrokers, ISCLDispatcherBroker, ISCLTypeDataBroker,
		IPCMTransactionDispatcherBroker, IIEDUMDispatcherBroker,
		IPCMProjectHooks, ICMBroker, IPCMDocumentViewer, IPCMGetLanguageMappedParameterDataBroker, IPCMMenuForCommunicationBroker,
		IPCMLocalization_v3, IPCMSMTCapabilityBroker, IPCMPaDSMemoryHandling, IPCMEventListDispatcherBroker, IPCMGDECapabilityBroker, IPCMCDSMemoryHandling
	{
		#region IPCMTransactionDispatcherBroker Members

		// Gets the Transaction Dispatcher
		public ITransactionDispatcher GetTransactionDispatcher(IPCMNavigatorStructureObject nso)
		{
			// Delete '*.xml' files in temporary folders under Scl Dispatcher Execute folder,
			DeleteSCLDispatcherTempFiles();
			// Clear the list of SCL Dispatcher Temp Folders
			l_SclDispTempFolders = new List<String>();

			// Delete old type data documents since they are not valid during CRW.
			if (ad_type_data_documents != null && ad_type_data_documents.ContainsKey(nso.GuidValue))
				ad_type_data_documents[nso.GuidValue] = null;

			// A new dispatcher is built on every call and nothing here keeps a reference to it;
			// the only lasting effects of this method are the cache entry and temp-folder list
			// changes above.
			return new DRAVEVIO.PCM.ObjectTypes.FI.Tiger.CRW.TransactionDispatcher();
		}

		// Delete '*.xml' files in each listed SCL Dispatcher temporary folder that exists
		private void DeleteSCLDispatcherTempFiles()
		{
			// Only folders recorded since the previous reset are visited, because
			// GetTransactionDispatcher replaces the list right after this runs; an empty list
			// makes this a no-op.
			foreach (String folder in l_SclDispTempFolders)
			{
				// A recorded folder may already be gone, and the check keeps Directory.GetFiles
				// from throwing for it; an exception from File.Delete, such as a locked file, is
				// not caught and reaches the caller.
				if (Directory.Exists(folder))
				{
					// GetFiles is not recursive, so only xml files directly in the folder are
					// removed; subfolders and files with other extensions stay.
					foreach (String file in Directory.GetFiles(folder, "*.xml"))
						File.Delete(file);
				}
			}
		}

		#endregion

		#region IIEDUMDispatcherBroker Members

		// Get an IEDUM Dispatcher
		public IIEDUMDispatcher GetIEDUMDispatcher()
		{
			// No instance is cached, so each caller gets its own dispatcher, and the broker below
			// works the same way.
			return new DRAVEVIO.PCM.ObjectTypes.FI.Tiger.IEDUM.IEDUMDispatcher();
		}

		// Get IEDUM data broker
		public IIEDUMTypeDataBroker GetIEDUMTypeDataBroker()
		{
			return new IEDUMTypeDataBroker();
		}

		#endregion

		#region IPCMProjectHooks Members

		// Called when a project is closed
		public void ProjectClose(string serverName, string projectName, string projectGuidValue, HookPhase phase)
		{
		}

		// Called when a project is copied
		public void ProjectCopy(string sourceServerName, string sourceProjectName, string sourceProjectGuidValue, string targetServerName, string targetProjectName, string targetProjectGuidValue, HookPhase phase)
		{
		}

		// Called when a project is created
		public void ProjectCreate(string serverName, string projectName, string projectGuidValue, HookPhase phase)
		{
		}

		// Called when a project is deleted
		public void ProjectDelete(string serverName, string projectName, string projectGuidValue, HookPhase phase)
		{
		}

		// Called when a project is exported
		public void ProjectExport(string dataLocation, string serverName, string projectName, string projectGuidValue)
		{
		}

		// Called when a project is imported
		public void ProjectImport(string dataLocation, string serverName, string projectName, string projectGuidValue)
		{
		}

		// Called when a project is moved
		public void ProjectMove(string sourceServerName, string targetServerName, string projectName, string projectGuidValue, HookPhase phase)
		{
		}

		// Called when a project is opened
		public void ProjectOpen(string serverName, string projectName, string projectGuidValue, HookPhase phase)
		{
			// Pre-hook calls do nothing, so the subscription and property resets happen once the
			// project is actually open.
			if (phase == HookPhase.Posthook)
			{
				// Subscribe to the CDS resync controls event
				IPCMConfigurationDataServer cds = (IPCMConfigurationDataServer)kernel.GetServiceTool("ConfigurationDataServer");
				// The handler from an earlier open is removed first, so it is attached only once.
				cds.CDSResyncControlsEvent -= new CDSResyncControlsEventHandler(cds_CDSResyncControlsEvent);
				// Delegate removal matches on target object and method, so the newly built handler
				// in the line above removes one attached by an earlier open; removing a handler
				// that was never attached does nothing.
				cds.CDSResyncControlsEvent += new CDSResyncControlsEventHandler(cds_CDSResyncControlsEvent);

				// Clear CRW_Ongoing attributes
				IPCMNavigatorStructureObject nso_paramstruct = null;
				List<PCM.PCMInterfaces.IPCMNavigatorStructureObject> CRW_children = new List<IPCMNavigatorStructureObject>();

				// The search starts at the parameter structure root, and GetChildNsos is asked
				// only for parameter objects, which the loop then filters by object type.
				nso_paramstruct = kernel.Navigator.GetStructure(DataStructureType.ParameterStructure).GetRoot();
				CRW_children = ConPackUtilities.GetChildNsos(nso_paramstruct,
												 DataStructureObjectType.ParameterNso);

				foreach (IPCMNavigatorStructureObject childNso in CRW_children)
				{
					// Comparing the object type name with this object's Name limits the changes to
					// parameter objects handled by this type.
					if (childNso.PCMObjectType.Name == this.Name)
					{
						// The CRW flag is cleared on every open, so a value still set when the
						// project was last saved does not carry into the new session.
						ConPackUtilities.SetCRWOngoing(childNso, false);

						// Update ConPack revision information
						if (childNso.Dso.HasProperty("ConPackRevision"))
							childNso.Dso.SetPropertyValue("ConPackRevision", connpackVersion);
					}
				}
			}
		}

		// Resynced controls make the object's type data document invalid, as in GetTransactionDispatcher.
		private void cds_CDSResyncControlsEvent(object sender, IPCMNavigatorStructureObject nso)
		{
			// The entry is set to null rather than removed, so the key stays in the cache while
			// its document must be rebuilt; GUIDs not yet in the cache are ignored.
			if (ad_type_data_documents.ContainsKey(nso.GuidValue))
				ad_type_data_documents[nso.GuidValue] = null;
		}

		#endregion

		#region IPCMDocumentViewer Members

		// Gets the objecttype specific verbs
		public PCMDocumentVerbCollection GetDocumentVerbs(IPCMNavigatorStructureObject nso)
		{
			// Verbs appear in the order they are added: manuals first in the fixed sequence below,
			// then the auto-reclosing helper, then label printing; the collection can be empty if
			// nothing is found.
			PCMDocumentVerbCollection verbs = new PCMDocumentVerbCollection();
			string directory = "";
			string folder = "Documents";
			string default_folder = "Documents";
			string arHelperPath = "";
			string labelPrintPath = "";
			string technicalPath = "";
			string dnpPointPath = "";
			string modbusPointPath = "";
			string iec101PointPath = "";
			string pgePointPath = "";
			// This value is passed unchanged as the last argument to the auto-reclosing helper
			// when a technical manual path is known.
			string language = "154";

			directory = Path.GetDirectoryName(GetType().Assembly.Location);
			// The base is two levels above the assembly's folder; for an assembly at A\B\C\x.dll,
			// GetDirectoryName gives A\B\C, GetParent gives A\B and Parent gives A, so documents
			// are looked up under A\Documents.
			directory = Directory.GetParent(directory).Parent.FullName;

			default_folder = Path.Combine(Path.Combine(Path.Combine(directory, folder), "EN"), "IEC");
			// The folder is chosen in three steps: Documents\language\standard, then
			// Documents\language\IEC, then Documents\EN\IEC; for language DE and standard ANSI the
			// order is DE\ANSI, DE\IEC, EN\IEC. The last step is taken without checking that the
			// folder exists, so a missing default folder makes GetFiles throw into the catch
			// below.
			folder = Path.Combine(Path.Combine(Path.Combine(directory, "Documents"), ConPackUtilities.GetLanguage(nso)), ConPackUtilities.GetStandard(nso));
			if (!Directory.Exists(folder))
			{
				folder = Path.Combine(Path.Combine(Path.Combine(directory, "Documents"), ConPackUtilities.GetLanguage(nso)), "IEC");
				if (!Directory.Exists(folder))
				{
					folder = default_folder;
				}
			}

			try
			{
				string[] files = Directory.GetFiles(folder);
				foreach (string filepath in files)
				{
					// A match needs a case-sensitive file-name prefix and a case-insensitive .exe
					// extension; if several files match, the one enumerated last wins because each
					// match overwrites the path.
					if (Path.GetFileName(filepath).StartsWith("AutoReclosingHelp") &&
						String.Compare(Path.GetExtension(filepath), ".exe", StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						arHelperPath = filepath;
					}
					if (Path.GetFileName(filepath).StartsWith("LabelPrint") &&
						String.Compare(Path.GetExtension(filepath), ".exe", StringComparison.InvariantCultureIgnoreCase) == 0)
					{
						labelPrintPath = filepath;
					}
				}

				// Each helper falls back to the default folder on its own, so one helper can come
				// from the language folder and the other from the default folder.
				if (arHelperPath == "")
				{
					files = Directory.GetFiles(default_folder);
					foreach (string filepath in files)
					{
						if (Path.GetFileName(filepath).StartsWith("AutoReclosingHelp") &&
							String.Compare(Path.GetExtension(filepath), ".exe", StringComparison.InvariantCultureIgnoreCase) == 0)
						{
							arHelperPath = filepath;
						}
					}
				}

				if(labelPrintPath == "")
				{
					files = Directory.GetFiles(default_folder);
					foreach (string filepath in files)
					{
						if (Path.GetFileName(filepath).StartsWith("LabelPrint") &&
							String.Compare(Path.GetExtension(filepath), ".exe", StringComparison.InvariantCultureIgnoreCase) == 0)
						{
							labelPrintPath = filepath;                               
						}
					}
				}
			}
			catch (System.Exception exception)
			{
				// Constructing the exception logs the error; a failure here only leaves the helper
				// paths empty.
				new PCMToolException("Getting AR Helper path failed. " + exception.Message, Category.Error);
			}

			// Each manual is looked for in the chosen folder first and then in the default folder,
			// giving at most one verb per manual. If anything in this block throws, the empty
			// catch discards it, keeps the verbs already added and skips the remaining manuals.
			try
			{
				if (File.Exists(Path.Combine(folder, "620 Series Installation Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("installationManual"), Path.Combine(folder, "620 Series Installation Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series Installation Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("installationManual"), Path.Combine(default_folder, "620 Series Installation Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "620 Series DNP 3.0 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("dnpManual"), Path.Combine(folder, "620 Series DNP 3.0 Communication Protocol Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series DNP 3.0 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("dnpManual"), Path.Combine(default_folder, "620 Series DNP 3.0 Communication Protocol Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "620 Series IEC 60870-5-103 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec103Manual"), Path.Combine(folder, "620 Series IEC 60870-5-103 Communication Protocol Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series IEC 60870-5-103 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec103Manual"), Path.Combine(default_folder, "620 Series IEC 60870-5-103 Communication Protocol Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "620 Series IEC 101-104 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec101Manual"), Path.Combine(folder, "620 Series IEC 101-104 Communication Protocol Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series IEC 101-104 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec101Manual"), Path.Combine(default_folder, "620 Series IEC 101-104 Communication Protocol Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "620 Series Modbus Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("modbusManual"), Path.Combine(folder, "620 Series Modbus Communication Protocol Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series Modbus Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("modbusManual"), Path.Combine(default_folder, "620 Series Modbus Communication Protocol Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "620 Series PG&E 2179 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("pgeManual"), Path.Combine(folder, "620 Series PG&E 2179 Communication Protocol Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series PG&E 2179 Communication Protocol Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("pgeManual"), Path.Combine(default_folder, "620 Series PG&E 2179 Communication Protocol Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "620 Series Operation Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("operationManual"), Path.Combine(folder, "620 Series Operation Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "620 Series Operation Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("operationManual"), Path.Combine(default_folder, "620 Series Operation Manual.pdf")));

				if (File.Exists(Path.Combine(folder, "RER620 Application Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("applicationManual"), Path.Combine(folder, "RER620 Application Manual.pdf")));
				else if (File.Exists(Path.Combine(default_folder, "RER620 Application Manual.pdf")))
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("applicationManual"), Path.Combine(default_folder, "RER620 Application Manual.pdf")));

				// The technical manual path is kept because the auto-reclosing helper verb below
				// passes it as an argument.
				if (File.Exists(Path.Combine(folder, "620 Series Technical Manual.pdf")))
				{
					technicalPath = Path.Combine(folder, "620 Series Technical Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("technicalManual"), technicalPath));
				}
				else if (File.Exists(Path.Combine(default_folder, "620 Series Technical Manual.pdf")))
				{
					technicalPath = Path.Combine(default_folder, "620 Series Technical Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("technicalManual"), technicalPath));
				}

				if (File.Exists(Path.Combine(folder, "RER620 DNP 3.0 Point List Manual.pdf")))
				{
					dnpPointPath = Path.Combine(folder, "RER620 DNP 3.0 Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("dnpPointList"), dnpPointPath));
				}
				else if (File.Exists(Path.Combine(default_folder, "RER620 DNP 3.0 Point List Manual.pdf")))
				{
					dnpPointPath = Path.Combine(default_folder, "RER620 DNP 3.0 Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("dnpPointList"), dnpPointPath));
				}

				if (File.Exists(Path.Combine(folder, "RER620 IEC 101-104 Point List Manual.pdf")))
				{
					iec101PointPath = Path.Combine(folder, "RER620 IEC 101-104 Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec101PointList"), iec101PointPath));
				}
				else if (File.Exists(Path.Combine(default_folder, "RER620 IEC 101-104 Point List Manual.pdf")))
				{
					iec101PointPath = Path.Combine(default_folder, "RER620 IEC 101-104 Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec101PointList"), iec101PointPath));
				}

				if (File.Exists(Path.Combine(folder, "RER620 Modbus Point List Manual.pdf")))
				{
					modbusPointPath = Path.Combine(folder, "RER620 Modbus Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("modbusPointList"), modbusPointPath));
				}
				else if (File.Exists(Path.Combine(default_folder, "RER620 Modbus Point List Manual.pdf")))
				{
					modbusPointPath = Path.Combine(default_folder, "RER620 Modbus Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("modbusPointList"), modbusPointPath));
				}

				if (File.Exists(Path.Combine(folder, "620 Series IEC61850 Engineering Guide.pdf")))
				{
					modbusPointPath = Path.Combine(folder, "620 Series IEC61850 Engineering Guide.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec61850EngineeringGuide"), modbusPointPath));
				}
				else if (File.Exists(Path.Combine(default_folder, "620 Series IEC61850 Engineering Guide.pdf")))
				{
					modbusPointPath = Path.Combine(default_folder, "620 Series IEC61850 Engineering Guide.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("iec61850EngineeringGuide"), modbusPointPath));
				}

				if (File.Exists(Path.Combine(folder, "RER620 PG&E 2179 Point List Manual.pdf")))
				{
					pgePointPath = Path.Combine(folder, "RER620 PG&E 2179 Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("pgePointList"), pgePointPath));
				}
				else if (File.Exists(Path.Combine(default_folder, "RER620 PG&E 2179 Point List Manual.pdf")))
				{
					pgePointPath = Path.Combine(default_folder, "RER620 PG&E 2179 Point List Manual.pdf");
					verbs.Add(new PCMDocumentVerb(resourceManager.GetString("pgePointList"), pgePointPath));
				}
			}
			catch
			{
				;
			}

			// An empty path fails File.Exists, so no helper verb is added when the scan found
			// nothing or failed.
			if (File.Exists(arHelperPath))
			{
				PCMDocumentVerb verb = new PCMDocumentVerb(resourceManager.GetString("arHelper"), arHelperPath);
				if (!string.IsNullOrEmpty(technicalPath))
				{
					// The command is the helper path, a question mark, the quoted manual path, a
					// space and the language value; for helper H.exe and manual T.pdf it reads
					// H.exe?"T.pdf" 154.
					verb = new PCMDocumentVerb(resourceManager.GetString("arHelper"), arHelperPath + "?\"" + technicalPath + "\" " + language);
				}

				verbs.Add(verb);
			}
			// Select Label Printing verb depending on the Order Code
			if (File.Exists(labelPrintPath))
			{
				string orderCode_str = null;
				string orderCode_path = "";
				try
				{
					// A missing or null OrderCode gets the default argument. A code of 14
					// characters or fewer leaves the argument empty, so the verb starts the
					// program with no argument.
					if (nso.Dso.HasProperty("OrderCode") && nso.Dso.GetPropertyValue("OrderCode") != null)
					{
						orderCode_str = nso.Dso.GetPropertyValue("OrderCode").ToString();
						// Length above 14 guarantees index 13 exists. For the 15-character code
						// ABCDEFGHIJKLMNO, characters 3 and 13 are D and N, giving the argument
						// ?"labelFolder\DN".
						if (orderCode_str.Length > 14)
						{
							orderCode_path += "?\"";
							orderCode_path += Path.GetDirectoryName(labelPrintPath) + Path.DirectorySeparatorChar;
							orderCode_path += orderCode_str.Substring(3, 1);
							orderCode_path += orderCode_str.Substring(13, 1);
							orderCode_path += "\"";
						}
					}
					else
					{
						orderCode_path += "?\"";
						orderCode_path += Path.GetDirectoryName(labelPrintPath) + Path.DirectorySeparatorChar;
						orderCode_path += "default";
						orderCode_path += "\"";
					}
				}
				catch
				{
					// Any failure while reading the order code falls back to the same default
					// argument as a missing property.
					orderCode_path += "?\"";
					orderCode_path += Path.GetDirectoryName(labelPrintPath) + Path.DirectorySeparatorChar;
					orderCode_path += "default";
					orderCode_path += "\"";
				}
				// The argument string already begins with the question mark, so it is appended to
				// the executable path without a separator; an empty argument leaves the plain
				// path.
				PCMDocumentVerb verb = new PCMDocumentVerb(resourceManager.GetString("labelPrinting"), labelPrintPath + orderCode_path);
				verbs.Add(verb);
			}

			return verbs;
		}
		#endregion
	}
}
