StateTest = { fixed = 0, updated = 0, late = 0 }

function StateTest:OnLoad(state) self.loaded = state.StateName end
function StateTest:OnEnter(state) self.entered = true end
function StateTest:OnFixedUpdate(state) self.fixed = self.fixed + 1 end
function StateTest:OnUpdate(state) self.updated = self.updated + 1 end
function StateTest:OnLateUpdate(state) self.late = self.late + 1 end
function StateTest:OnExit(state) self.exited = true end
