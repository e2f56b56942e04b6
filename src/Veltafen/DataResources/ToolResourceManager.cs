/*
 * Holds the loaded tool list and finds a tool by id. When no tool matches, it logs an error with
 * the id and returns null rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using Veltafen.DataResources;
using UnityEngine;

namespace Veltafen.DataResources {
	public class ToolResourceManager {
		private List<ToolData> tools;
		
		public ToolResourceManager (List<ToolData> tools) {
			this.tools = tools;
		}
		
		public List<ToolData> GetTools() {
			return tools;
		}
		
		public ToolData GetTool(string id) {
			ToolData tool = tools.Where(t => t.GetId() == id)
								 .FirstOrDefault();
			
			if(tool == null) {
				Debug.LogError("tool data for id not found: " + id);
			}
			
			return tool;
		}
	}
}
