-- The state after the startup checks: the plainest state table, logging its hooks.
StateInit = {}

function StateInit:OnLoad(state)
	print("StateInit loaded")
end

function StateInit:OnEnter(state)
	print("StateInit entered")
end
